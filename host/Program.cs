using System;
using UnityEngine;
using UnityEngine.SceneManagement;

/// <summary>
/// The start: builds the "LoadingData" scene and steps frames until the game moves to the next
/// scene ("Introduce" on the first run, "Menu" later).
/// </summary>
public static class Program
{
    public static int Main()
    {
        LoadingDataScene.Build();
        if (!EngineLoop.StepUntil(() => SceneManager.GetActiveScene().name != "LoadingData"))
        {
            Console.WriteLine("Still in LoadingData after the frame limit.");
            return 1;
        }
        Console.WriteLine("Active scene: " + SceneManager.GetActiveScene().name);
        return 0;
    }
}
