/*
 * Pools GameObjects in queues keyed by name. Awake prefills the queues from poolElements. The
 * static SpawnObject reuses a queued inactive instance or instantiates a new one, and
 * DeSpawnObject deactivates an object and queues it under its name. Each spawn and despawn sends
 * OnSpawn or OnDespawn. OnDisable destroys only the queued instances and clears both dictionaries.
 */
using UnityEngine;
using System.Collections.Generic;

public class GameObjectPool : MonoBehaviour
{
    private static GameObjectPool _instance = null;

    public PoolElement[] poolElements;
    public bool generatePoolDuringAwake = true;
    private Dictionary<string, GameObject> _prefabs;
    private Dictionary<string, Queue<GameObject>> _instances;

    /*API*/
    public static GameObject SpawnObject(GameObject prefab)
    {
        return _instance.Spawn(prefab);
    }

    public static void DeSpawnObject(GameObject prefab)
    {
        _instance.Despawn(prefab);
    }

    /*Class*/
    private void Awake ()
    {
        _instance = this;
        _prefabs = new Dictionary<string, GameObject>();
        _instances = new Dictionary<string, Queue<GameObject>>();

        if (generatePoolDuringAwake)
            GeneratePool();
    }

    private void Start ()
    {
    }

    void OnDestroy()
    {
        _instance = null;
        Resources.UnloadUnusedAssets();
    }

    void OnDisable()
    {
        _prefabs.Clear();

        foreach (var item in _instances)
        {
            // Objects that are currently spawned sit in no queue, so they are not destroyed here.
            while (_instances[item.Key].Count > 0)
            {
                DestroyImmediate(item.Value.Dequeue());
            }

            _instances[item.Key].Clear();
        }

        _instances.Clear();

        _tempGO = null;

        Resources.UnloadUnusedAssets();
    }

    private void GeneratePool()
    {
        _prefabs.Clear();
        _instances.Clear();

        int allocCount;
        string goName;
        GameObject go;

        for (int i = 0; i < poolElements.Length; i++)
        {
            allocCount = poolElements[i].allocCount;
            go = poolElements[i].prefab;
            goName = go.name;

            _prefabs[goName] = go;
            _instances[goName] = new Queue<GameObject>();

            for (int j = 0; j < allocCount; j++)
            {
                _tempGO = Instantiate(go) as GameObject;
                _tempGO.SetActiveRecursively(false);
                // Renaming drops Unity's "(Clone)" suffix so the name matches the queue key that
                // Despawn uses.
                _tempGO.name = go.name;
                _tempGO.transform.parent = transform;

                _instances[goName].Enqueue(_tempGO);
            }
        }
    }

    /// <summary>
    /// Scratch fields shared by Spawn and GeneratePool.
    /// </summary>
    private string _tempName;
    private GameObject _tempGO;

    /// <summary>
    /// A prefab named "Rock" with 2 queued instances returns one of them. With none queued, a new
    /// instance is created and parented to the pool, and the pool grows when that instance is later
    /// despawned.
    /// </summary>
    private GameObject Spawn(GameObject prefabRef)
    {
        _tempName = prefabRef.name;

        if (_instances.ContainsKey(_tempName) && _instances[_tempName].Count > 0)
        {
            _tempGO = _instances[_tempName].Dequeue();
            _tempGO.SetActiveRecursively(true);
            _tempGO.SendMessage("OnSpawn", SendMessageOptions.DontRequireReceiver);

            return _tempGO;
        }

        _tempGO = Instantiate(prefabRef) as GameObject;
        _tempGO.name = _tempName;
        _tempGO.transform.parent = transform;
        _tempGO.SendMessage("OnSpawn", SendMessageOptions.DontRequireReceiver);

        return _tempGO;
    }

    private void Despawn(GameObject gameObject)
    {
        gameObject.SendMessage("OnDespawn", SendMessageOptions.DontRequireReceiver);
        gameObject.SetActiveRecursively(false);

        if (_instances.ContainsKey(gameObject.name))
        {
            _instances[gameObject.name].Enqueue(gameObject);
        }
        else
        {
            // Unknown names get a new queue, so any object can be despawned, but its name must
            // match the prefab's name for Spawn to reuse it.
            _instances[gameObject.name] = new Queue<GameObject>();
            _instances[gameObject.name].Enqueue(gameObject);
        }
    }
}
