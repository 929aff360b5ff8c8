/*
 * Events has no members here; its only constructor takes no arguments and does nothing.
 */
using System;
using LanleFen;
using MoreMountains.Tools;
using UniRx;
using UnityEngine;
using Random = UnityEngine.Random;

public class Events
{
    public Events()
    {
        
    }
}
