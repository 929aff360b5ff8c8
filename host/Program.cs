using System;
using UnityEngine;
using UnityEngine.SceneManagement;

/// <summary>
/// The start: builds the "LoadingData" scene and steps frames until the game moves to the next
/// scene ("Introduce" on the first run, "Menu" later), and for the game server's session answer.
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
        // A game server that is up answers the session start on later frames: give it a moment to
        // hand out the player's code, as the running game would.
        var wait = System.Diagnostics.Stopwatch.StartNew();
        while (AccountManager.Instance.Code == 0 && wait.ElapsedMilliseconds < 2000)
        {
            EngineLoop.Step();
            System.Threading.Thread.Sleep(10);
        }
        Console.WriteLine("Active scene: " + SceneManager.GetActiveScene().name);
        return 0;
    }
}
