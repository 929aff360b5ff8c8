// Stand-in for Simple Waypoint System (namespace SWS): waypoint paths, bezier paths sampled ten points
// a segment, and splineMove, which moves its object along a path at a speed on the frame loop,
// raising the event of each waypoint it reaches. Movement goes straight from point to point.
using System.Collections.Generic;
using DG.Tweening;
using UnityEngine;
using UnityEngine.Events;

namespace SWS
{
    /// <summary>A path through its waypoint transforms.</summary>
    public class PathManager : MonoBehaviour
    {
        public Transform[] waypoints = new Transform[0];

        public virtual Vector3[] GetPathPoints(bool local = false)
        {
            var points = new List<Vector3>();
            foreach (Transform wp in waypoints)
            {
                if (wp != null) points.Add(local ? wp.localPosition : wp.position);
            }
            return points.ToArray();
        }
    }

    [System.Serializable]
    public class BezierPoint
    {
        public Transform wp;
        /// <summary>The control points: cp[0] before the waypoint, cp[1] after it.</summary>
        public Transform[] cp = new Transform[2];
    }

    /// <summary>A bezier path; each segment between two points is sampled as 10 points.</summary>
    public class BezierPathManager : PathManager
    {
        public const int PointsPerSegment = 10;

        public List<BezierPoint> bPoints = new List<BezierPoint>();
        public Vector3[] pathPoints = new Vector3[0];

        /// <summary>Samples the path again from the current point positions into pathPoints.</summary>
        public void CalculatePath()
        {
            pathPoints = GetPathPoints();
        }

        public override Vector3[] GetPathPoints(bool local = false)
        {
            var points = new List<Vector3>();
            for (int i = 0; i < bPoints.Count - 1; i++)
            {
                Vector3 p0 = Position(bPoints[i].wp, local);
                Vector3 p3 = Position(bPoints[i + 1].wp, local);
                Vector3 p1 = Control(bPoints[i], 1, p0, local);
                Vector3 p2 = Control(bPoints[i + 1], 0, p3, local);
                for (int s = 0; s < PointsPerSegment; s++)
                {
                    float t = (float)s / PointsPerSegment;
                    float u = 1f - t;
                    points.Add(p0 * (u * u * u) + p1 * (3f * u * u * t) + p2 * (3f * u * t * t) + p3 * (t * t * t));
                }
            }
            if (bPoints.Count > 0) points.Add(Position(bPoints[bPoints.Count - 1].wp, local));
            return points.ToArray();
        }

        private static Vector3 Position(Transform t, bool local)
        {
            return t == null ? Vector3.zero : local ? t.localPosition : t.position;
        }

        private static Vector3 Control(BezierPoint point, int index, Vector3 fallback, bool local)
        {
            if (point.cp == null || point.cp.Length <= index || point.cp[index] == null) return fallback;
            return Position(point.cp[index], local);
        }
    }

    /// <summary>
    /// Moves along pathContainer's points at speed units a second from startPoint; events[i] is raised
    /// on reaching point i. At the end it stops (none), starts over (loop; along the closing segment
    /// when closeLoop) or turns back (pingPong, yoyo).
    /// </summary>
    public class splineMove : MonoBehaviour
    {
        public enum LoopType
        {
            none,
            loop,
            pingPong,
            random,
            yoyo
        }

        public PathManager pathContainer;
        public bool onStart;
        public bool moveToPath;
        public bool local;
        public int startPoint;
        public float speed = 5f;
        public PathType pathType = PathType.CatmullRom;
        public PathMode pathMode = PathMode.Full3D;
        public Ease easeType = Ease.Linear;
        public Ease animEaseType = Ease.Linear;
        public LoopType loopType = LoopType.none;
        public bool closeLoop;
        public List<UnityEvent> events = new List<UnityEvent>();

        [HideInInspector]
        public int currentPoint;

        private Vector3[] points = new Vector3[0];
        private bool moving;
        private bool paused;
        private float resumeAt = -1f;
        private int direction = 1;
        private bool toPath;

        public bool IsMoving()
        {
            return moving && !paused;
        }

        public void SetPath(PathManager newPath)
        {
            Stop();
            pathContainer = newPath;
            StartMove();
        }

        public void StartMove()
        {
            if (pathContainer == null) return;
            points = pathContainer.GetPathPoints(local);
            if (points.Length == 0) return;
            currentPoint = Mathf.Clamp(startPoint, 0, points.Length - 1);
            direction = 1;
            paused = false;
            resumeAt = -1f;
            moving = true;
            toPath = moveToPath;
            if (toPath) return;
            Place(points[currentPoint]);
            ReachPoint();
        }

        public void Stop()
        {
            moving = false;
            paused = false;
            resumeAt = -1f;
        }

        /// <summary>Stops in place; after waitTime seconds (when above 0) it goes on by itself.</summary>
        public void Pause(float waitTime = 0f)
        {
            if (!moving) return;
            paused = true;
            resumeAt = waitTime > 0f ? Time.time + waitTime : -1f;
        }

        public void Resume()
        {
            paused = false;
            resumeAt = -1f;
        }

        /// <summary>Puts the object on the given point and goes on from there.</summary>
        public void GoToWaypoint(int index)
        {
            if (points.Length == 0) return;
            currentPoint = Mathf.Clamp(index, 0, points.Length - 1);
            toPath = false;
            Place(points[currentPoint]);
        }

        public void ChangeSpeed(float value)
        {
            speed = value;
        }

        private void Place(Vector3 position)
        {
            if (local) transform.localPosition = position;
            else transform.position = position;
        }

        private Vector3 Current()
        {
            return local ? transform.localPosition : transform.position;
        }

        private void Update()
        {
            if (!moving) return;
            if (paused)
            {
                if (resumeAt < 0f || Time.time < resumeAt) return;
                Resume();
            }
            float distance = speed * Time.deltaTime;
            // Bounded, so a path of points on one spot does not spin for ever within one frame.
            for (int steps = 0; moving && !paused && distance > 0f && steps <= points.Length * 2 + 2; steps++)
            {
                int next = NextPoint();
                if (next < 0)
                {
                    moving = false;
                    break;
                }
                Vector3 from = Current();
                Vector3 target = points[next];
                float left = Vector3.Distance(from, target);
                if (left > distance)
                {
                    Place(Vector3.MoveTowards(from, target, distance));
                    break;
                }
                distance -= left;
                Place(target);
                currentPoint = next;
                toPath = false;
                ReachPoint();
            }
        }

        /// <summary>The next point to head for, turning or starting over at the ends; -1 when done.</summary>
        private int NextPoint()
        {
            if (toPath) return Mathf.Clamp(startPoint, 0, points.Length - 1);
            int next = currentPoint + direction;
            if (next >= 0 && next < points.Length) return next;
            switch (loopType)
            {
                case LoopType.loop:
                    if (!closeLoop)
                    {
                        currentPoint = 0;
                        Place(points[0]);
                        ReachPoint();
                        return points.Length > 1 ? 1 : -1;
                    }
                    return 0;
                case LoopType.pingPong:
                case LoopType.yoyo:
                    if (points.Length < 2) return -1;
                    direction = -direction;
                    return currentPoint + direction;
                case LoopType.random:
                    return points.Length < 2 ? -1 : Random.Range(0, points.Length);
                default:
                    return -1;
            }
        }

        private void ReachPoint()
        {
            if (currentPoint >= 0 && currentPoint < events.Count && events[currentPoint] != null) events[currentPoint].Invoke();
        }
    }
}
