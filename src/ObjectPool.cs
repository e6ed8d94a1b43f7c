/*
 * Pre-instantiates inactive copies of configured prefabs when play starts and hands them out on
 * request. In play mode, Start moves the component to the scene root, corrects slot amounts, then
 * builds the pool under its own transform. It records each prefab's name and "(Clone)" form for
 * lookup. GetObject matches the requested object by either name and activates the first inactive
 * copy at the given pose; if none is free, it instantiates a new one or returns null. ReturnObject
 * only deactivates an instance, which is what frees it, while in edit mode Update just refreshes
 * each slot's inspector title.
 */
using System.Collections.Generic;
using UnityEngine;

namespace AIDesigner
{
    [ExecuteInEditMode]
    [AddComponentMenu("AI Designer/Object Pool/Add Object Pool")]
    public class ObjectPool : Base
    {
        /// <summary>
        /// One pool slot; because this is a struct held in an array, the code writes through
        /// objectsToPool[i] so changes land in the array element rather than a copy.
        /// </summary>
        [System.Serializable]
        public struct ObjectsToPool
        {
            public string Title;
            public string Description;
            public GameObject PoolObject;
            [Range(1, 3000)]
            public int AmountToPool;
            [HideInInspector]
            public List<GameObject> SpawnedObjects;
            [HideInInspector]
            public bool[] SpawnedObjectsInUse;

            [Header("Don't Spawn this Object?")]
            public bool disable;

            /// <summary>
            /// Defaults a slot to 50 copies with an empty instance list and enabled; Title stays
            /// blank until Update fills it in edit mode.
            /// </summary>
            public ObjectsToPool(string description)
            {
                this.Title = "";
                this.Description = description;
                this.AmountToPool = 50;
                this.PoolObject = null;
                this.SpawnedObjects = new List<GameObject>();
                this.SpawnedObjectsInUse = new bool[0];
                this.disable = false;
            }
        }

        /// <summary>
        /// Parallel to objectsToPool by index; entries stay null for slots without a prefab, so
        /// those slots never match a lookup.
        /// </summary>
        private string[] spawnedObjectNames = new string[0];
        private string[] spawnedObjectPrefabNames = new string[0];
        /// <summary>
        /// When true, a request for a known prefab with no inactive copy creates an extra instance
        /// instead of returning null.
        /// </summary>
        public bool autoInstantiateIfFull = true;

        private Transform trans;

        [Header("INSERT OBJECTS HERE")]
        public ObjectsToPool[] objectsToPool;

        private float coolDown = 1;

        /// <summary>
        /// Deactivation is the only release step, since SpawnFromPool treats any inactive instance
        /// in a slot as free.
        /// </summary>
        public void ReturnObject(GameObject input)
        {
            input.SetActive(false);
        }

        void Start()
        {
            // ExecuteInEditMode makes Start run in the editor too, so the pool is only built
            // during play.
            if (Application.isPlaying)
            {
                trans = transform;
                trans.SetParent(null);
                // Validation must precede building because it replaces non-positive amounts that
                // BuildPool uses as its loop count.
                ValidatePool();
                BuildPool();
            }
        }

        void Update()
        {
            if (!Application.isPlaying)
            {
                for (int i = 0; i < objectsToPool.Length; i++)
                {
                    if (objectsToPool[i].PoolObject != null)
                        objectsToPool[i].Title = "" + objectsToPool[i].PoolObject.name + " ( " + objectsToPool[i].AmountToPool + " ) ";
                    else if (objectsToPool[i].disable)
                        objectsToPool[i].Title = "[Disabled] (No Object Type Given) ( " + objectsToPool[i].AmountToPool + " ) ";
                    else
                        objectsToPool[i].Title = "(No Object Type Given) ( " + objectsToPool[i].AmountToPool + " ) ";
                }
            }
        }

        void ValidatePool()
        {
            for (int i = 0; i < objectsToPool.Length; i++)
            {
                if (!objectsToPool[i].disable)
                {
                    if (objectsToPool[i].PoolObject == null)
                        Utils.LogWarning("Object Pool", "One or more slots in Object Pool is empty! Please make sure all object slots are filled in.");
                    else if (objectsToPool[i].PoolObject != null && objectsToPool[i].AmountToPool >= 1 && objectsToPool[i].AmountToPool < 10)
                        Utils.Log2("Object Pool", "Friendly warning - Your pool object (" + objectsToPool[i].PoolObject.name + ") has a low amount. That's fine if you aren't spawning much objects, but if not, please make sure you have enough.");
                    // A slot set to 0 becomes 10, while amounts 1 to 9 only log a notice; disabled
                    // slots are left unchanged because BuildPool skips them anyway.
                    if (objectsToPool[i].AmountToPool <= 0)
                        objectsToPool[i].AmountToPool = 10;
                }
            }
        }

        void BuildPool()
        {
            int objectsSpawnedIndex = 0;
            spawnedObjectNames = new string[objectsToPool.Length];
            spawnedObjectPrefabNames = new string[objectsToPool.Length];

            //Establish the pool we will be pre-instantiating with object we'll need.
            for (int u = 0; u < objectsToPool.Length; u++)
            {
                if (objectsToPool[u].PoolObject == null)
                    Utils.LogWarning("OBJECT POOL", "Object Pool Object (index: " + u + ") is INVALID (object desc: " + objectsToPool[u].Title + ")");
                else
                {
                    spawnedObjectNames[u] = objectsToPool[u].PoolObject.name;
                    // Unity names Instantiate copies with a "(Clone)" suffix, so a prefab "Bullet"
                    // matches an input named "Bullet" or "Bullet(Clone)", letting callers pass a
                    // spawned instance.
                    spawnedObjectPrefabNames[u] = objectsToPool[u].PoolObject.name + "(Clone)";
                }
            }

            for (int iu = 0; iu < objectsToPool.Length; iu++)
            {
                for (int i = 0; i < objectsToPool[iu].AmountToPool; i++)
                {
                    // Disabled or prefab-less slots still run the loop but create nothing.
                    if (objectsToPool[iu].disable == false && objectsToPool[iu].PoolObject != null)
                    {
                        GameObject instantiatedObject = Instantiate(objectsToPool[iu].PoolObject, Vector3.zero, Quaternion.identity);
                        instantiatedObject.transform.SetParent(trans);
                        instantiatedObject.SetActive(false);
                        objectsToPool[iu].SpawnedObjects.Add(instantiatedObject);
                        objectsSpawnedIndex++;
                    }
                }
            }
            Utils.Log2("Object Pool", "Setup success. Pre-Generated (" + objectsSpawnedIndex + ") objects.");
        }

        GameObject SpawnFromPool(GameObject input, Vector3 position, Quaternion rotation)
        {
            bool isPooledObject = false;
            int poolIndex = 0;
            if (input == null) return null;

            for (int i = 0; i < spawnedObjectNames.Length; i++)
            {
                // If two slots share a prefab name, both are scanned, and poolIndex ends on the
                // last match, which receives any overflow instance.
                if (input.name == spawnedObjectNames[i] || input.name == spawnedObjectPrefabNames[i])
                {
                    isPooledObject = true;
                    poolIndex = i;

                    for (int n = 0; n < objectsToPool[i].SpawnedObjects.Count; n++)
                    {
                        // The null check skips instances destroyed elsewhere, since Unity compares
                        // destroyed objects as equal to null.
                        if (objectsToPool[i].SpawnedObjects[n] != null && objectsToPool[i].SpawnedObjects[n].activeSelf == false)
                        {
                            objectsToPool[i].SpawnedObjects[n].transform.position = position;
                            objectsToPool[i].SpawnedObjects[n].transform.rotation = rotation;
                            objectsToPool[i].SpawnedObjects[n].SetActive(true);
                            return objectsToPool[i].SpawnedObjects[n];
                        }
                    }
                }
            }
            // Objects that match no slot are never instantiated.
            if (!isPooledObject) return null;
            if (autoInstantiateIfFull)
            {
                // The overflow copy is not parented to the pool but joins the slot's list, so it
                // can be reused after ReturnObject.
                GameObject instantiatedObject = Instantiate(input, position, rotation);
                objectsToPool[poolIndex].SpawnedObjects.Add(instantiatedObject);
                return instantiatedObject;
            }
            return null;
        }

        public GameObject GetObject(GameObject input)
        {
            // Spawns at the world origin with no rotation.
            return GetObject(input, Vector3.zero, Quaternion.identity);
        }

        public GameObject GetObject(GameObject input, Vector3 position, Quaternion rotation)
        {
            return SpawnFromPool(input, position, rotation);
        }
    }
}
