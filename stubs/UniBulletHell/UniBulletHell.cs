// Stand-in for UniBulletHell (global namespace): shot controllers that fire their shot list in turn
// on the frame loop while enabled, shots that take bullets from a pool, bullets released on leaving
// the view, and the game's own additions to it (the bullet damage on a shot, handed to the bullet's
// BulletCore, and the release of all enemy bullets).
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace UbhUtils
{
}

/// <summary>The one live instance of T: the one in the scene, else a new object holding it.</summary>
public class UbhSingletonMonoBehavior<T> : MonoBehaviour where T : MonoBehaviour
{
    private static T m_instance;

    public static T instance
    {
        get
        {
            if (m_instance == null)
            {
                m_instance = FindObjectOfType<T>();
                if (m_instance == null) m_instance = new GameObject(typeof(T).Name).AddComponent<T>();
            }
            return m_instance;
        }
    }
}

public static class UbhUtil
{
    public enum AXIS
    {
        X_AND_Y,
        X_AND_Z
    }

    /// <summary>Angle in degrees (0..360) from one position to the other, 0 pointing up the second axis.</summary>
    public static float GetAngleFromTwoPosition(Transform fromTrans, Transform toTrans, AXIS axisMove)
    {
        if (fromTrans == null || toTrans == null) return 0f;
        float xDistance = toTrans.position.x - fromTrans.position.x;
        float otherDistance = axisMove == AXIS.X_AND_Z ? toTrans.position.z - fromTrans.position.z : toTrans.position.y - fromTrans.position.y;
        float angle = (float)Math.Atan2(otherDistance, xDistance) * Mathf.Rad2Deg - 90f;
        if (axisMove == AXIS.X_AND_Z) angle = -angle;
        while (angle < 0f) angle += 360f;
        while (angle >= 360f) angle -= 360f;
        return angle;
    }

    /// <summary>The first active object with the tag (or a random one), or null.</summary>
    public static Transform GetTransformFromTagName(string tagName, bool randomSelect = false)
    {
        if (string.IsNullOrEmpty(tagName)) return null;
        GameObject[] found = GameObject.FindGameObjectsWithTag(tagName);
        if (found.Length == 0) return null;
        return found[randomSelect ? UnityEngine.Random.Range(0, found.Length) : 0].transform;
    }
}

/// <summary>A shot: fires m_bulletNum bullets from the pool, spread evenly over m_spreadAngle around its facing,
/// each dealing m_bullet_damage.</summary>
public class UbhBaseShot : MonoBehaviour
{
    public GameObject m_bulletPrefab;
    public int m_bulletNum = 1;
    public float m_bulletSpeed = 2f;
    public float m_spreadAngle;
    /// <summary>The game's own field: the damage the bullets of this shot deal.</summary>
    public int m_bullet_damage;

    public virtual void Shot()
    {
        if (m_bulletPrefab == null || m_bulletNum <= 0) return;
        float facing = transform.eulerAngles.z;
        for (int i = 0; i < m_bulletNum; i++)
        {
            float angle = m_bulletNum == 1 ? facing : facing - m_spreadAngle / 2f + m_spreadAngle * i / (m_bulletNum - 1);
            GameObject bullet = UbhSingletonMonoBehavior<UbhObjectPool>.instance.GetGameObject(m_bulletPrefab, transform.position, Quaternion.Euler(0f, 0f, angle));
            UbhBullet mover = bullet.GetComponent<UbhBullet>() ?? bullet.AddComponent<UbhBullet>();
            mover.speed = m_bulletSpeed;
            BulletCore core = bullet.GetComponent<BulletCore>();
            if (core != null) core.power = m_bullet_damage;
        }
    }
}

/// <summary>Moves a fired bullet along its facing each frame; one that has left the main camera's view goes back to the pool.</summary>
public class UbhBullet : MonoBehaviour
{
    public float speed;

    private void Update()
    {
        transform.position += transform.up * (speed * Time.deltaTime);
        Camera view = Camera.main;
        if (view == null) return;
        Vector3 point = view.WorldToViewportPoint(transform.position);
        if (point.x < 0f || point.x > 1f || point.y < 0f || point.y > 1f) UbhSingletonMonoBehavior<UbhObjectPool>.instance.ReleaseGameObject(gameObject);
    }
}

/// <summary>Fires each shot of the list in turn, waiting its after-delay; again from the top while m_loop.
/// Starts when enabled (m_startOnAwake) and stops when disabled.</summary>
public class UbhShotCtrl : MonoBehaviour
{
    [Serializable]
    public class ShotInfo
    {
        public UbhBaseShot m_shotObj;
        public float m_afterDelay;
    }

    public bool m_startOnAwake = true;
    public bool m_loop = true;
    public List<ShotInfo> m_shotList = new List<ShotInfo>();

    private Coroutine m_shotRoutine;

    private void OnEnable()
    {
        if (m_startOnAwake) StartShotRoutine();
    }

    private void OnDisable()
    {
        StopShotRoutine();
    }

    public bool shooting
    {
        get { return m_shotRoutine != null; }
    }

    public void StartShotRoutine(float startDelay = 0f)
    {
        StopShotRoutine();
        m_shotRoutine = StartCoroutine(ShotRoutine(startDelay));
    }

    public void StopShotRoutine()
    {
        if (m_shotRoutine != null) StopCoroutine(m_shotRoutine);
        m_shotRoutine = null;
    }

    private IEnumerator ShotRoutine(float startDelay)
    {
        if (startDelay > 0f) yield return new WaitForSeconds(startDelay);
        do
        {
            bool fired = false;
            for (int i = 0; i < m_shotList.Count; i++)
            {
                ShotInfo info = m_shotList[i];
                if (info == null || info.m_shotObj == null) continue;
                info.m_shotObj.Shot();
                fired = true;
                if (info.m_afterDelay > 0f) yield return new WaitForSeconds(info.m_afterDelay);
                else yield return null;
            }
            if (!fired) break;
        }
        while (m_loop);
        m_shotRoutine = null;
    }
}

/// <summary>Bullets by prefab: made ahead from m_initializePoolList, handed out active, taken back inactive.</summary>
public class UbhObjectPool : UbhSingletonMonoBehavior<UbhObjectPool>
{
    [Serializable]
    public class InitializePool
    {
        public GameObject m_bulletPrefab;
        public int m_initialPoolNum;
    }

    public List<InitializePool> m_initializePoolList = new List<InitializePool>();

    private readonly Dictionary<GameObject, List<GameObject>> m_pooled = new Dictionary<GameObject, List<GameObject>>();

    private void Start()
    {
        foreach (InitializePool entry in m_initializePoolList)
        {
            if (entry == null || entry.m_bulletPrefab == null) continue;
            for (int i = 0; i < entry.m_initialPoolNum; i++) MakeCopy(entry.m_bulletPrefab).SetActive(false);
        }
    }

    private GameObject MakeCopy(GameObject prefab)
    {
        GameObject copy = Instantiate(prefab, transform);
        List<GameObject> list;
        if (!m_pooled.TryGetValue(prefab, out list))
        {
            list = new List<GameObject>();
            m_pooled[prefab] = list;
        }
        list.Add(copy);
        return copy;
    }

    public GameObject GetGameObject(GameObject prefab, Vector3 position, Quaternion rotation)
    {
        List<GameObject> list;
        GameObject bullet = null;
        if (m_pooled.TryGetValue(prefab, out list))
        {
            list.RemoveAll(go => go == null);
            bullet = list.Find(go => !go.activeSelf);
        }
        if (bullet == null) bullet = MakeCopy(prefab);
        bullet.transform.position = position;
        bullet.transform.rotation = rotation;
        bullet.SetActive(true);
        return bullet;
    }

    public void ReleaseGameObject(GameObject bullet, bool destroy = false)
    {
        if (bullet == null) return;
        if (destroy) Destroy(bullet);
        else bullet.SetActive(false);
    }

    /// <summary>The game's own addition: takes back (or destroys) every active bullet tagged "EnemyBullet".</summary>
    public void ReleaseAllBulletEnemy(bool destroy)
    {
        foreach (List<GameObject> list in m_pooled.Values)
        {
            foreach (GameObject bullet in list.ToArray())
            {
                if (bullet == null || !bullet.activeSelf || !bullet.CompareTag("EnemyBullet")) continue;
                if (destroy) list.Remove(bullet);
                ReleaseGameObject(bullet, destroy);
            }
        }
    }
}
