/*
 * Moves an enemy either along a pooled Bezier path through SgkSplineMove or with DOTween position
 * tweens, and fires designer-set event groups at chosen moments. Path actions spawn a copy of a
 * path from the "PathPool" pool, start the spline mover on it and hook waypoint listeners onto it.
 * Tween actions stop the spline, clear its waypoint listeners and replace the one shared tween.
 * The short tween actions reuse the shared TweenParams from an earlier setup action, so that setup
 * must run first. HP changes fire threshold events, and Die kills the tween, stops the spline and
 * returns the path copy to the pool.
 */
using System;
using SkyGameKit;
using DG.Tweening;
using UnityEngine;
using UnityEngine.Events;
using SWS;
using PathologicalGames;

[RequireComponent(typeof(SgkSplineMove))]
public class EnemyNewBehavior : BaseEnemy
{
    #region Events

    /// <summary>
    /// Waypoint groups: each entry's param is an index into the spline mover's events list.
    /// SetupEventWaypointNewGroup attaches the entry's Invoke to the event at that index when a
    /// path starts with the matching WaypointPathEvent.
    /// </summary>
    [EnemyEventCustom(paramName = "Point", displayName = "Sự kiện Enemy đi theo Path/Waypoint New Group 1")]
    public EnemyEvent<int> waypointNewGroup1;
    [EnemyEventCustom(paramName = "Point", displayName = "Sự kiện Enemy đi theo Path/Waypoint New Group 2")]
    public EnemyEvent<int> waypointNewGroup2;
    [EnemyEventCustom(paramName = "Point", displayName = "Sự kiện Enemy đi theo Path/Waypoint New Group 3")]
    public EnemyEvent<int> waypointNewGroup3;
    [EnemyEventCustom(paramName = "Point", displayName = "Sự kiện Enemy đi theo Path/Waypoint New Group 4")]
    public EnemyEvent<int> waypointNewGroup4;
    [EnemyEventCustom(paramName = "Point", displayName = "Sự kiện Enemy đi theo Path/Waypoint New Group 5")]
    public EnemyEvent<int> waypointNewGroup5;

    /// <summary>
    /// Plain event groups with no parameter. SetupEventNewGroup fires one of them when an action
    /// passes the matching EventNewGroup value.
    /// </summary>
    [EnemyEventCustom(displayName = "Sự kiện bổ sung/New Group 1")]
    public EnemyEvent newGroup1;
    [EnemyEventCustom(displayName = "Sự kiện bổ sung/New Group 2")]
    public EnemyEvent newGroup2;
    [EnemyEventCustom(displayName = "Sự kiện bổ sung/New Group 3")]
    public EnemyEvent newGroup3;
    [EnemyEventCustom(displayName = "Sự kiện bổ sung/New Group 4")]
    public EnemyEvent newGroup4;
    [EnemyEventCustom(displayName = "Sự kiện bổ sung/New Group 5")]
    public EnemyEvent newGroup5;
    [EnemyEventCustom(displayName = "Sự kiện bổ sung/New Group 6")]
    public EnemyEvent newGroup6;
    [EnemyEventCustom(displayName = "Sự kiện bổ sung/New Group 7")]
    public EnemyEvent newGroup7;
    [EnemyEventCustom(displayName = "Sự kiện bổ sung/New Group 8")]
    public EnemyEvent newGroup8;

    [EnemyEventCustom(displayName = "Sự kiện dùng code để truy cập - Design không sử dụng/Enemy Active")]
    public EnemyEvent enemyActive;
    [EnemyEventCustom(displayName = "Sự kiện dùng code để truy cập - Design không sử dụng/Enemy Deactive")]
    public EnemyEvent enemyDeactive;
    [EnemyEventCustom(displayName = "Sự kiện dùng code để truy cập - Design không sử dụng/Enemy Dead")]
    public EnemyEvent enemyDead;
    [EnemyEventCustom(displayName = "Sự kiện dùng code để truy cập - Design không sử dụng/Enemy Custom 1")]
    public EnemyEvent enemyCustom1;
    [EnemyEventCustom(displayName = "Sự kiện dùng code để truy cập - Design không sử dụng/Enemy Custom 2")]
    public EnemyEvent enemyCustom2;
    [EnemyEventCustom(displayName = "Sự kiện dùng code để truy cập - Design không sử dụng/Enemy Custom 3")]
    public EnemyEvent enemyCustom3;
    [EnemyEventCustom(displayName = "Sự kiện dùng code để truy cập - Design không sử dụng/Enemy Custom 4")]
    public EnemyEvent enemyCustom4;
    [EnemyEventCustom(displayName = "Sự kiện dùng code để truy cập - Design không sử dụng/Enemy Custom 5")]
    public EnemyEvent enemyCustom5;
    [EnemyEventCustom(displayName = "Sự kiện dùng code để truy cập - Design không sử dụng/Enemy Custom 6")]
    public EnemyEvent enemyCustom6;
    [EnemyEventCustom(displayName = "Sự kiện dùng code để truy cập - Design không sử dụng/Enemy Custom 7")]
    public EnemyEvent enemyCustom7;
    [EnemyEventCustom(displayName = "Sự kiện dùng code để truy cập - Design không sử dụng/Enemy Custom 8")]
    public EnemyEvent enemyCustom8;

    #endregion

    #region Check HP Event

    /// <summary>
    /// Each entry's param is an HP threshold. The CurrentHP setter invokes every entry whose
    /// threshold is at or above the new HP.
    /// </summary>
    [EnemyEventCustom(paramName = "CheckHP", displayName = "Sự kiện sử dụng HP của Enemy")]
    public EnemyEvent<int> checkCurrentHP;

    #endregion

    #region Check BY Bullet Event

    [EnemyEventCustom(paramName = "NumberHit")]
    public EnemyEvent<int> checkHitBulletPlayer;

    #endregion

    #region Un Select Value In Inspector

    [HideInInspector]
    public ParentSpawnByPosition parentSpawnByPosition;
    [HideInInspector]
    public bool e_CanDie = true;

    #endregion

    #region Setup Spline

    /// <summary>
    /// Cached in Awake. RequireComponent keeps this component present on the same object.
    /// </summary>
    protected SgkSplineMove m_splineMove;

    /// <summary>
    /// The pooled copy of the path that is in use now. It is despawned before a new path is spawned
    /// and again in ForceStopTweening, so one enemy holds at most one copy taken through these
    /// methods.
    /// </summary>
    protected Transform newPathTransform;
    #endregion

    #region Setup Move
    /// <summary>
    /// The single active position tween. Every tween action kills it before it makes a new one, so
    /// two tweens never drive the transform at once.
    /// </summary>
    Tweener tweenerMove;
    /// <summary>
    /// Shared tween settings. The SetParame actions and the Full actions write them; the Self
    /// actions only read them, so a Self action uses whatever settings were written last.
    /// </summary>
    TweenParams paramTween;
    /// <summary>
    /// Reused three-point buffer for curved moves: the start position, then the middle and end
    /// points as offsets from that start.
    /// </summary>
    Vector3[] g_waypointRandoms = new Vector3[3];

    #endregion

    #region Event New Group Advanced

    /// <summary>
    /// Chooses which newGroup field SetupEventNewGroup fires. None has no case there, so it fires
    /// nothing.
    /// </summary>
    public enum EventNewGroup
    {
        None,
        NewGroup_1,
        NewGroup_2,
        NewGroup_3,
        NewGroup_4,
        NewGroup_5,
        NewGroup_6,
        NewGroup_7,
        NewGroup_8
    }

    /// <summary>
    /// Chooses which waypointNewGroup field is hooked onto the spline's waypoint events. None hooks
    /// nothing.
    /// </summary>
    public enum WaypointPathEvent
    {
        None,
        Waypoint_NewGroup_1,
        Waypoint_NewGroup_2,
        Waypoint_NewGroup_3,
        Waypoint_NewGroup_4,
        Waypoint_NewGroup_5,
    }
    #endregion

    #region Custom Data Components

    protected virtual void Awake()
    {
        m_splineMove = GetComponent<SgkSplineMove>();
        // Every path this component follows is read as a Catmull-Rom curve, whatever setting the
        // prefab has.
        m_splineMove.pathType = PathType.CatmullRom;
    }

    #endregion

    #region ==========Move by Spline Advanced==========

    [EnemyAction(displayName = "Đi theo Path/Đầy đủ - Thay đổi các thông số di chuyển trên Turn")]
    public void SetBaseMovementPath(BezierPathManager newPath = null, float speed = 5, int startPoint = 0, Ease easeType = Ease.Linear, PathMode pathMode = PathMode.Ignore, splineMove.LoopType loopType = splineMove.LoopType.none, bool closeLoop = false, WaypointPathEvent waypointEventType = WaypointPathEvent.None)
    {
        // The movement settings are applied even when newPath is null. In that case they wait for
        // the next StartMove and no new path is spawned.
        m_splineMove.speed = speed;
        m_splineMove.easeType = easeType;
        m_splineMove.pathMode = pathMode;

        // closeLoop only takes effect for LoopType.loop. For every other loop type it is forced to
        // false.
        if (loopType == splineMove.LoopType.loop)
        {
            m_splineMove.closeLoop = closeLoop;
            m_splineMove.loopType = loopType;
        }
        else
        {
            m_splineMove.closeLoop = false;
            m_splineMove.loopType = loopType;
        }

        // Clears the old waypoint listeners so that no event group from an earlier path fires on
        // the new one.
        m_splineMove.events.Clear();

        // Returns the previous path copy to the pool. The IsSpawned check skips a copy the pool
        // has already taken back.
        if (newPathTransform != null && PoolManager.Pools["PathPool"].IsSpawned(newPathTransform))
        {
            PoolManager.Pools["PathPool"].Despawn(newPathTransform);
        }

        if (newPath != null)
        {
            PoolPathAndMove(newPath, startPoint);
            // Listeners are attached after the path is spawned and movement has started, so each
            // waypoint index is checked against the event count present at that moment.
            SetupEventWaypointNewGroup(waypointEventType);
        }
    }

    /// <summary>
    /// Spawns a copy of the path at the enemy's current position with the path's own rotation, so
    /// the route starts where the enemy stands. It then starts the mover and jumps to the start
    /// waypoint.
    /// </summary>
    private void PoolPathAndMove(BezierPathManager path, int startPoint)
    {
        newPathTransform = PoolManager.Pools["PathPool"].Spawn(path.transform, transform.position, path.transform.rotation);
        m_splineMove.pathContainer = newPathTransform.GetComponent<BezierPathManager>();
        m_splineMove.StartMove();
        // The waypoint index is startPoint times 10. For example, startPoint 2 jumps to waypoint
        // 20.
        m_splineMove.GoToWaypoint(startPoint * 10);
    }

    [EnemyAction(displayName = "Điều khiển Path/Thay đổi tốc độ di chuyển")]
    public void ChangeSpeedSpline(float speed, EventNewGroup eventFire)
    {
        // Only the speed changes; the spline keeps its current position on the path.
        m_splineMove.ChangeSpeed(speed);

        if (eventFire != EventNewGroup.None)
        {
            SetupEventNewGroup(eventFire);
        }
    }

    [EnemyAction(displayName = "Điều khiển Path/Dừng di chuyển theo (1)")]
    public void PauseSpline(float timePause, float delayFireEvent, EventNewGroup eventFire)
    {
        // The event is fired through Delay independently of the pause length, so it can fire
        // before or after movement resumes.
        m_splineMove.Pause(timePause);

        this.Delay(delayFireEvent, () =>
        {
            SetupEventNewGroup(eventFire);
        });
    }

    [EnemyAction(displayName = "Điều khiển Path/Tiếp tục di chuyển (2)")]
    public void ResumeSpline(float delayResume, float delayFireEvent, EventNewGroup eventFire)
    {
        // The resume and the event have separate delays. For example, delayResume 1 with
        // delayFireEvent 0 passes eventFire to Delay with a zero delay while the resume waits 1.
        this.Delay(delayResume, () =>
        {
            m_splineMove.Resume();
        });

        this.Delay(delayFireEvent, () =>
        {
            SetupEventNewGroup(eventFire);
        });
    }

    [EnemyAction(displayName = "Điều khiển Path/Dịch chuyển tới một điểm quy định trên Path")]
    public void TeleportWaypointPath(int teleportPoint, float delayTeleport, float delayFireEvent, bool pathBezier, EventNewGroup eventFire)
    {
        this.Delay(delayTeleport, () =>
        {
            // When pathBezier is true, teleportPoint is scaled by 10 the same way as startPoint in
            // PoolPathAndMove; for example, 3 goes to waypoint 30. When it is false, the index is
            // used as given.
            if (pathBezier)
            {
                m_splineMove.GoToWaypoint(teleportPoint * 10);
            }
            else
            {
                m_splineMove.GoToWaypoint(teleportPoint);
            }
        });

        this.Delay(delayFireEvent, () =>
        {
            SetupEventNewGroup(eventFire);
        });
    }

    #endregion

    #region ==========Sủ dụng Current HP==========

    public override long CurrentHP
    {
        get
        {
            return base.CurrentHP;
        }
        set
        {
            // The base setter runs first, so the checks below compare against the value it has
            // stored.
            base.CurrentHP = value;

            if (checkCurrentHP == null)
            {
                return;
            }

            // Every set re-checks every threshold, so an entry keeps firing on each later change
            // while HP stays at or below it. For example, with thresholds 50 and 20, setting HP to
            // 30 fires only the 50 entry; setting it to 10 then fires both, the 50 entry again.
            foreach (var checkHP in checkCurrentHP)
            {
                if (CurrentHP <= checkHP.param)
                {
                    checkHP.Invoke();
                }
            }
        }
    }

    #endregion

    #region ========Movement - Path Linear - Ordinary========
    #region ==========Chỉ số ban đầu==========

    /// <summary>
    /// Only stores settings for the later Self straight-line actions; nothing moves here.
    /// Ease.Unset falls back to the spline mover's animEaseType.
    /// </summary>
    [EnemyAction(displayName = "Đi tới một điểm - Đi thẳng - Rút gọn/Thiết lập chỉ số ban đầu (1)")]
    public void SetParameGoToPoint(float delay, Ease easeType, bool speedBase, bool isRelative)
    {
        if (easeType == Ease.Unset)
        {
            paramTween = new TweenParams().SetDelay(delay).SetSpeedBased(speedBase).SetRelative(isRelative).SetEase(m_splineMove.animEaseType);
        }
        else
        {
            paramTween = new TweenParams().SetDelay(delay).SetSpeedBased(speedBase).SetRelative(isRelative).SetEase(easeType);
        }
    }

    /// <summary>
    /// Builds the same settings as SetParameGoToPoint with the same Ease.Unset fallback, for the
    /// later curved Self action.
    /// </summary>
    [EnemyAction(displayName = "Đi tới một điểm - Đi cong - Rút gọn/Thiết lập chỉ số ban đầu (1)")]
    public void SetParameGoToPointSpline(float delay, bool isRelative, Ease easeType, bool speedBase)
    {
        if (easeType == Ease.Unset)
        {
            paramTween = new TweenParams().SetDelay(delay).SetSpeedBased(speedBase).SetEase(m_splineMove.animEaseType).SetRelative(isRelative);
        }
        else
        {
            paramTween = new TweenParams().SetDelay(delay).SetSpeedBased(speedBase).SetEase(easeType).SetRelative(isRelative);
        }
    }

    #endregion
    #region ==========Path Linear Rút gọn==========

    /// <summary>
    /// Uses paramTween from an earlier SetParame call. With relative set there, point is an offset
    /// from the current position instead of a world position.
    /// </summary>
    [EnemyAction(displayName = "Đi tới một điểm - Đi thẳng - Rút gọn/Sử dụng tọa độ X-Y (2)")]
    public void GoToPointSelf(Vector3 point, float duration, EventNewGroup eventStartMoving, EventNewGroup eventEndMoving)
    {
        // Stops the spline and drops its waypoint listeners so that the path no longer moves the
        // transform or fires waypoint groups during the tween.
        m_splineMove.Stop();
        m_splineMove.events.Clear();

        if (tweenerMove != null) tweenerMove.Kill();
        tweenerMove = transform.DOMove(point, duration).SetAs(paramTween);

        // The start group fires when the tween actually starts, so any delay in paramTween comes
        // first.
        tweenerMove.OnStart(() =>
        {
            SetupEventNewGroup(eventStartMoving);
        });

        tweenerMove.OnComplete(() =>
        {
            SetupEventNewGroup(eventEndMoving);
        });
    }

    [EnemyAction(displayName = "Đi tới một điểm - Đi thẳng - Rút gọn/Sử dụng tọa độ X (2)")]
    public void MovementXSelf(float positionX, float duration, EventNewGroup eventStartMoving, EventNewGroup eventEndMoving)
    {
        m_splineMove.Stop();
        m_splineMove.events.Clear();

        if (tweenerMove != null) tweenerMove.Kill();
        tweenerMove = transform.DOMoveX(positionX, duration).SetAs(paramTween);

        tweenerMove.OnStart(() =>
        {
            SetupEventNewGroup(eventStartMoving);
        });

        tweenerMove.OnComplete(() =>
        {
            SetupEventNewGroup(eventEndMoving);
        });
    }

    [EnemyAction(displayName = "Đi tới một điểm - Đi thẳng - Rút gọn/Sử dụng tọa đô Y (2)")]
    public void MovementYSelf(float positionY, float duration, EventNewGroup eventStartMoving, EventNewGroup eventEndMoving)
    {
        m_splineMove.Stop();
        m_splineMove.events.Clear();

        if (tweenerMove != null) tweenerMove.Kill();
        tweenerMove = transform.DOMoveY(positionY, duration).SetAs(paramTween);

        tweenerMove.OnStart(() =>
        {
            SetupEventNewGroup(eventStartMoving);
        });

        tweenerMove.OnComplete(() =>
        {
            SetupEventNewGroup(eventEndMoving);
        });
    }

    #endregion
    #region ==========Path Linear Đầy đủ==========

    [EnemyAction(displayName = "Đi tới một điểm - Đi thẳng - Đầy đủ/Sử dụng tọa độ X-Y")]
    public void GoToPointFull(Vector3 point, float duration, float delay, Ease easeType, bool speedBase, bool isRelative, EventNewGroup eventStartMoving, EventNewGroup eventEndMoving)
    {
        m_splineMove.Stop();
        m_splineMove.events.Clear();

        if (easeType == Ease.Unset)
        {
            paramTween = new TweenParams().SetDelay(delay).SetSpeedBased(speedBase).SetRelative(isRelative).SetEase(m_splineMove.animEaseType);
        }
        else
        {
            paramTween = new TweenParams().SetDelay(delay).SetSpeedBased(speedBase).SetRelative(isRelative).SetEase(easeType);
        }

        if (tweenerMove != null) tweenerMove.Kill();
        tweenerMove = transform.DOMove(point, duration).SetAs(paramTween);

        tweenerMove.OnStart(() =>
        {
            SetupEventNewGroup(eventStartMoving);
        });

        tweenerMove.OnComplete(() =>
        {
            SetupEventNewGroup(eventEndMoving);
        });
    }

    [EnemyAction(displayName = "Đi tới một điểm - Đi thẳng - Đầy đủ/Sử dụng tọa độ X")]
    public void MovementXFull(float positionX, float duration, float delay, Ease easeType, bool speedBase, bool isRelative, EventNewGroup eventStartMoving, EventNewGroup eventEndMoving)
    {
        m_splineMove.Stop();
        m_splineMove.events.Clear();

        if (easeType == Ease.Unset)
        {
            paramTween = new TweenParams().SetDelay(delay).SetSpeedBased(speedBase).SetRelative(isRelative).SetEase(m_splineMove.animEaseType);
        }
        else
        {
            paramTween = new TweenParams().SetDelay(delay).SetSpeedBased(speedBase).SetRelative(isRelative).SetEase(easeType);
        }

        if (tweenerMove != null) tweenerMove.Kill();
        tweenerMove = transform.DOMoveX(positionX, duration).SetAs(paramTween);

        tweenerMove.OnStart(() =>
        {
            SetupEventNewGroup(eventStartMoving);
        });

        tweenerMove.OnComplete(() =>
        {
            SetupEventNewGroup(eventEndMoving);
        });
    }

    [EnemyAction(displayName = "Đi tới một điểm - Đi thẳng - Đầy đủ/Sử dụng tọa độ Y")]
    public void MovementYFull(float positionY, float duration, float delay, Ease easeType, bool speedBase, bool isRelative, EventNewGroup eventStartMoving, EventNewGroup eventEndMoving)
    {
        m_splineMove.Stop();
        m_splineMove.events.Clear();

        if (easeType == Ease.Unset)
        {
            paramTween = new TweenParams().SetDelay(delay).SetSpeedBased(speedBase).SetRelative(isRelative).SetEase(m_splineMove.animEaseType);
        }
        else
        {
            paramTween = new TweenParams().SetDelay(delay).SetSpeedBased(speedBase).SetRelative(isRelative).SetEase(easeType);
        }

        if (tweenerMove != null) tweenerMove.Kill();
        tweenerMove = transform.DOMoveY(positionY, duration).SetAs(paramTween);

        tweenerMove.OnStart(() =>
        {
            SetupEventNewGroup(eventStartMoving);
        });

        tweenerMove.OnComplete(() =>
        {
            SetupEventNewGroup(eventEndMoving);
        });
    }

    #endregion
    #endregion

    #region ========Movement - Path Linear - Spline========
    #region ==========Path Spline Rút gọn==========

    [EnemyAction(displayName = "Đi tới một điểm - Đi cong - Rút gọn/Sử dụng tọa độ X-Y cho điểm giữa và cuối (2)")]
    public void GoToPointSplineSelft(Vector3 middlePoint, Vector3 endPoint, float duration, EventNewGroup eventStartMoving, EventNewGroup eventEndMoving)
    {
        m_splineMove.Stop();
        m_splineMove.events.Clear();

        g_waypointRandoms[0] = transform.position;
        g_waypointRandoms[1] = g_waypointRandoms[0] + middlePoint;
        g_waypointRandoms[2] = g_waypointRandoms[0] + endPoint;

        if (tweenerMove != null) tweenerMove.Kill();
        // Curved tween through the three buffered points with a resolution of 10, using paramTween
        // from an earlier SetParameGoToPointSpline call.
        tweenerMove = transform.DOPath(g_waypointRandoms, duration, PathType.CatmullRom, PathMode.Full3D, 10).SetAs(paramTween);

        tweenerMove.OnStart(() =>
        {
            SetupEventNewGroup(eventStartMoving);
        });

        tweenerMove.OnComplete(() =>
        {
            SetupEventNewGroup(eventEndMoving);
        });
    }

    #endregion
    #region ==========Path Spline Đầy đủ==========

    [EnemyAction(displayName = "Đi tới một điểm - Đi cong - Đầy đủ")]
    public void GoToPointSplineFull(Vector3 middlePoint, Vector3 endPoint, float duration, float delay, Ease easeType, bool speedBase, bool isRelative, EventNewGroup eventStartMoving, EventNewGroup eventEndMoving)
    {
        m_splineMove.Stop();
        m_splineMove.events.Clear();

        g_waypointRandoms[0] = transform.position;
        g_waypointRandoms[1] = g_waypointRandoms[0] + middlePoint;
        g_waypointRandoms[2] = g_waypointRandoms[0] + endPoint;

        if (easeType == Ease.Unset)
        {
            paramTween = new TweenParams().SetDelay(delay).SetSpeedBased(speedBase).SetEase(m_splineMove.animEaseType).SetRelative(isRelative);
        }
        else
        {
            paramTween = new TweenParams().SetDelay(delay).SetSpeedBased(speedBase).SetEase(easeType).SetRelative(isRelative);
        }

        if (tweenerMove != null) tweenerMove.Kill();
        tweenerMove = transform.DOPath(g_waypointRandoms, duration, PathType.CatmullRom, PathMode.Full3D, 10).SetAs(paramTween);

        tweenerMove.OnStart(() =>
        {
            SetupEventNewGroup(eventStartMoving);
        });

        tweenerMove.OnComplete(() =>
        {
            SetupEventNewGroup(eventEndMoving);
        });
    }

    #endregion
    #endregion

    #region ==========Play DOTween có sẵn==========

    [EnemyAction]
    public void DoPlayTweenByID(string id)
    {
        // DOTween plays every tween that has this id. It does not check whether any tween has that
        // id.
        DOTween.Play(id);
    }

    #endregion

    #region ==========Communicate Welvel Với Enemy==========

    [EnemyAction(displayName = "Tập trung bắn sự kiện/Sử dụng thời gian trễ")]
    public void TimingFireEvent(float delayEvent, EventNewGroup eventEvendPause)
    {
        // A zero or negative delay fires the group at once, inside this call.
        if (delayEvent <= 0)
        {
            SetupEventNewGroup(eventEvendPause);
        }
        else
        {
            this.Delay(delayEvent, () =>
            {
                SetupEventNewGroup(eventEvendPause);
            });
        }
    }

    [EnemyAction(displayName = "Tập trung bắn sự kiện/Không sử dụng thời gian trễ")]
    public void ForceFireEvent(EventNewGroup eventEvendPause)
    {
        // Fires the group at once; None fires nothing.
        SetupEventNewGroup(eventEvendPause);
    }

    #endregion

    #region SetupEventListener

    //Set up event from inspector
    private void SetupEventWaypointNewGroup(WaypointPathEvent waypointEventType)
    {
        // For the chosen group, each entry whose param is below the waypoint event count gets its
        // Invoke added as a listener. Entries at or above the count are skipped without notice.
        switch (waypointEventType)
        {
            case WaypointPathEvent.Waypoint_NewGroup_1:
                if (waypointNewGroup1 != null)
                {
                    foreach (var ev in waypointNewGroup1)
                    {
                        if (ev.param < m_splineMove.events.Count)
                        {
                            m_splineMove.events[ev.param].AddListener(new UnityAction(ev.Invoke));
                        }
                    }
                }
                break;

            case WaypointPathEvent.Waypoint_NewGroup_2:
                if (waypointNewGroup2 != null)
                {
                    foreach (var ev in waypointNewGroup2)
                    {
                        if (ev.param < m_splineMove.events.Count)
                        {
                            m_splineMove.events[ev.param].AddListener(new UnityAction(ev.Invoke));
                        }
                    }
                }
                break;

            case WaypointPathEvent.Waypoint_NewGroup_3:
                if (waypointNewGroup3 != null)
                {
                    foreach (var ev in waypointNewGroup3)
                    {
                        if (ev.param < m_splineMove.events.Count)
                        {
                            m_splineMove.events[ev.param].AddListener(new UnityAction(ev.Invoke));
                        }
                    }
                }
                break;

            case WaypointPathEvent.Waypoint_NewGroup_4:
                if (waypointNewGroup4 != null)
                {
                    foreach (var ev in waypointNewGroup4)
                    {
                        if (ev.param < m_splineMove.events.Count)
                        {
                            m_splineMove.events[ev.param].AddListener(new UnityAction(ev.Invoke));
                        }
                    }
                }
                break;

            case WaypointPathEvent.Waypoint_NewGroup_5:
                if (waypointNewGroup5 != null)
                {
                    foreach (var ev in waypointNewGroup5)
                    {
                        if (ev.param < m_splineMove.events.Count)
                        {
                            m_splineMove.events[ev.param].AddListener(new UnityAction(ev.Invoke));
                        }
                    }
                }
                break;
        }
    }

    private void SetupEventNewGroup(EventNewGroup typeEvent)
    {
        // Each case checks that its field is null before it invokes. None and any unlisted value
        // fall through the switch and fire nothing.
        switch (typeEvent)
        {
            case EventNewGroup.NewGroup_1:
                if (newGroup1 == null)
                {
                    break;
                }

                newGroup1.Invoke();
                break;

            case EventNewGroup.NewGroup_2:
                if (newGroup2 == null)
                {
                    break;
                }

                newGroup2.Invoke();
                break;

            case EventNewGroup.NewGroup_3:
                if (newGroup3 == null)
                {
                    break;
                }

                newGroup3.Invoke();
                break;

            case EventNewGroup.NewGroup_4:
                if (newGroup4 == null)
                {
                    break;
                }

                newGroup4.Invoke();
                break;

            case EventNewGroup.NewGroup_5:
                if (newGroup5 == null)
                {
                    break;
                }

                newGroup5.Invoke();
                break;

            case EventNewGroup.NewGroup_6:
                if (newGroup6 == null)
                {
                    break;
                }

                newGroup6.Invoke();
                break;

            case EventNewGroup.NewGroup_7:
                if (newGroup7 == null)
                {
                    break;
                }

                newGroup7.Invoke();
                break;

            case EventNewGroup.NewGroup_8:
                if (newGroup8 == null)
                {
                    break;
                }

                newGroup8.Invoke();
                break;
        }
    }
    #endregion

    /// <summary>
    /// Tears down every movement source: kills the tween, stops the spline, drops its listeners and
    /// returns the path copy to the pool.
    /// </summary>
    private void ForceStopTweening()
    {
        if (tweenerMove != null)
        {
            tweenerMove.Kill();
        }
        m_splineMove.Stop();
        m_splineMove.events.Clear();

        if (newPathTransform != null && PoolManager.Pools["PathPool"].IsSpawned(newPathTransform))
        {
            PoolManager.Pools["PathPool"].Despawn(newPathTransform);
        }
    }

    #region Special Behaviour In Moving

    public override void Die(EnemyKilledBy type = EnemyKilledBy.Player)
    {
        // The base death logic runs before movement is torn down.
        base.Die(type);
        ForceStopTweening();
    }

    #endregion

    [EnemyAction]
    public void ToggleScrollWave(WaveManager scrollWave, bool isActive)
    {
        // Switches the given WaveManager component on or off.
        scrollWave.enabled = isActive;
    }

}
