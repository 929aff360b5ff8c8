/*
 * Singleton mover that glides its object to random waypoints inside min and max along an easing
 * curve, then rests before picking the next one. FindNewPoint picks a waypoint when isRandom is
 * set, chooses a MoveState by chance, and resets the progress t. MoveToTarget advances t by speed
 * per second: while t is below 1 it moves the object, and then it waits while t - 1 is below the
 * state's rest. isMove pauses all of this, and it is set back on one second after each enable.
 */
using SkyGameKit;
using UnityEngine;

public class RandomMove : SgkSingleton<RandomMove>
{
    public Vector3 min;
    public Vector3 max;
    public Transform target;

    public Vector3 wayPoint;
    private Vector3 startPoint;

    /// <summary>
    /// The default curve covers 75% of the path by the halfway point in time.
    /// </summary>
    public AnimationCurve ease = new AnimationCurve(new Keyframe(0f, 0f), new Keyframe(0.5f, 0.75f), new Keyframe(1f, 1f));

    float t = 0;
    /// <summary>
    /// With 0.1, a move takes 10 s, and a rest of 1 lasts another 10 s because rest is measured in
    /// t units.
    /// </summary>
    public float speed = 0.1f;

    public bool isMove = true;

    [System.Serializable]
    public struct MoveState
    {
        public float duration;
        public float rest;
        public float appearRate;

        public MoveState(float duration, float rest, float appearRate)
        {
            this.duration = duration;
            this.rest = rest;
            this.appearRate = appearRate;
        }
    }
    private MoveState state;
    public MoveState[] moveStates = new MoveState[]
    {
            new MoveState(3, 1, 30),
            new MoveState(5, 2, 70)
    };

    public bool isRandom = true;

    void OnEnable()
    {
        this.Delay(1, () =>
        {
            isMove = true;
        });
    }

    // Start is called before the first frame update
    void Start()
    {
        FindNewPoint();
    }

    // Update is called once per frame
    void Update()
    {
        if (isMove)
        {
            MoveToTarget();
        }
    }

    void MoveToTarget()
    {
        if (t < 1)
        {
            t += Time.deltaTime * speed;
            transform.position = Vector3.Lerp(startPoint, wayPoint, ease.Evaluate(t));
        }
        else if (t - 1 < state.rest)
        {
            t += Time.deltaTime * speed;
        }
        else
        {
            FindNewPoint();
        }
    }
    public void FindNewPoint()
    {
        if (isRandom)
            wayPoint = new Vector3(Random.Range(min.x, max.x), Random.Range(min.y, max.y));
       
        // Each state gets its own roll from 0 to 99, in order. With the defaults, the first state
        // wins 30% of the time and the second 49%; in the remaining 21%, state keeps its previous
        // value.
        for (int i = 0; i < moveStates.Length; i++)
        {
            int amount = Random.Range(0, 100);
            if (amount < moveStates[i].appearRate)
            {
                state = moveStates[i];
                break;
            }
        }
        t = 0;
        // Starting from the current position keeps the path continuous even if the object was
        // moved elsewhere in the meantime.
        startPoint = transform.position;
    }
}
