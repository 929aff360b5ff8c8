// Stand-in for Master Audio (DarkTonic): no sound is played.
namespace DarkTonic.MasterAudio
{
}
