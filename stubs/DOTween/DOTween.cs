// Stands in for DOTween (Demigiant, namespace DG.Tweening). Only what the build calls is here;
// src/QuestHandlerRework.cs names the namespace in a using and calls no tween member.
namespace DG.Tweening
{
}
