/*
 * Start deserializes the SerializableSet resource, then starts a coroutine that instantiates each
 * handler prefab as a child of this object and invokes OnCreateHandlerSuccess once all of them
 * exist.
 */
using System.Collections;
using System.Collections.Generic;
using System.Security.Cryptography;
using UnityEngine;
using UnityEngine.SceneManagement;

public class GameMasterController : MonoBehaviour
{
    /// <summary>
    /// Starts as an empty delegate, so invoking it needs no null check while subscribers are added
    /// with +=.
    /// </summary>
    public System.Action OnCreateHandlerSuccess = () => { };
    [SerializeField]
    private GameObject[] prefabHandlers;
    private const string key_migrated = "MigratedAllFiles";
    private const string encryption_password = "ENCRYPTION_PASSWORD";


    private void Start()
    {
        Debug.LogError("Time realtime Loading Data: " + Time.realtimeSinceStartup);
        Deserializer.Deserialize(Resources.Load<SerializableSet>("SerializableSet"));
        StartCoroutine(CoroutineCreateHandlers());
    }

    private IEnumerator CoroutineCreateHandlers()
    {
        for (int i = 0; i < prefabHandlers.Length; i++)
        {
            Instantiate(prefabHandlers[i], Vector3.zero, Quaternion.identity, transform);
            // Yields a frame after indices 0, 3, 6 and so on, which spreads the instantiation
            // cost. Seven prefabs take three yields.
            if (i % 3 == 0) yield return null;
        }
        OnCreateHandlerSuccess();
    }
}
