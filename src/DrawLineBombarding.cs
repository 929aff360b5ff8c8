/*
 * Draws a line that grows from an origin toward a target when BombardingController requests it,
 * and clears it when told to hide. OnDrawLine stores the endpoints and enables drawing. Update
 * extends the far end every frame from the current positions, so the line follows moving objects,
 * and OnHideLine resets everything.
 */
using MoreMountains.Tools;
using UnityEngine;

public class DrawLineBombarding : MonoBehaviour
{
    [SerializeField] private LineRenderer line;
    [SerializeField] private Transform origin;
    [SerializeField] private Transform des;
    [SerializeField] private float drawSpeed;

    private float counter;
    private float dis;
    private float tempX;

    private Vector3 pointA;
    private Vector3 pointB;
    private Vector3 pointALongLine;

    private bool isDrawing;

    private void Start()
    {
        isDrawing = false;
        Singleton<BombardingController>.Instance.OnDrawLine += OnDrawLine;
        Singleton<BombardingController>.Instance.OnHideLine += OnHideLine;

    }

    private void OnHideLine()
    {
        StopDrawing();
    }

    private void OnDrawLine(Transform ori, Transform des)
    {
        origin = ori;
        this.des = des;
        StartDrawing();
    }

    public void StartDrawing()
    {
        line.SetPosition(0, origin.position);
        isDrawing = true;
    }

    public void StopDrawing()
    {
        ResetLine();
    }

    private void ResetLine()
    {
        // isDrawing goes false before the transforms are nulled, so Update stops reading them.
        isDrawing = false;
        dis = 0;
        tempX = 0;
        counter = 0;

        pointA = Vector3.zero;
        pointB = Vector3.zero;
        pointALongLine = Vector3.zero;

        line.SetPosition(0, Vector3.zero);
        line.SetPosition(1, Vector3.zero);

        origin = null;
        des = null;
    }

    private void Update()
    {
        if (isDrawing)
        {
            dis = Vector3.Distance(origin.position, des.position);

            if (counter < dis)
            {
                // Grows by a fixed step each frame; Lerp clamps counter to 1, so with drawSpeed 1
                // the line reaches full length after ten frames.
                counter += .1f / drawSpeed;

                tempX = Mathf.Lerp(0, dis, counter);

                pointA = origin.position;
                pointB = des.position;

                // The point tempX units from origin along the direction to the target.
                pointALongLine = tempX * Vector3.Normalize(pointB - pointA) + pointA;

                line.SetPosition(0, origin.position);
                line.SetPosition(1, pointALongLine);
            }
            else
            {
                line.SetPosition(0, origin.position);
                line.SetPosition(1, des.position);
            }
        }
    }

    private void OnDestroy()
    {
        // Unsubscribes only while the controller instance still exists.
        if (Singleton<BombardingController>.Instance != null)
        {
            Singleton<BombardingController>.Instance.OnDrawLine -= OnDrawLine;
            Singleton<BombardingController>.Instance.OnHideLine -= OnHideLine;
        }
    }
}
