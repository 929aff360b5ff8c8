// Stand-in for more of Unity's runtime: Random.insideUnitCircle, Application.Quit and LoadLevel, and
// a sprite's pixel rect (blank art has an empty one).
using System;

namespace UnityEngine
{
    public static partial class Random
    {
        // A uniformly random point inside the circle of radius 1.
        public static Vector2 insideUnitCircle
        {
            get
            {
                double angle = random.NextDouble() * 2.0 * Math.PI;
                double radius = Math.Sqrt(random.NextDouble());
                return new Vector2((float)(radius * Math.Cos(angle)), (float)(radius * Math.Sin(angle)));
            }
        }
    }

    public static partial class Application
    {
        // There is no player to close: the request goes to the log.
        public static void Quit()
        {
            Debug.Log("Application.Quit");
        }

        // The old name of SceneManager.LoadScene by build index.
        public static void LoadLevel(int index)
        {
            SceneManagement.SceneManager.LoadScene(index);
        }
    }

    public partial class Sprite
    {
        public Rect rect;
    }
}
