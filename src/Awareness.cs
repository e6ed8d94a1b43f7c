/*
 * Every updateTime seconds the component gathers colliders in a sphere around the scanner point
 * and sorts objects that carry an Identity into enemy and ally lists by faction string. Enemies
 * are admitted only inside the view cone and, optionally, with line of sight. OnEnable schedules
 * three repeating jobs: the sight scan, a short downward ground probe every 0.1 seconds, and a
 * periodic wipe of remembered sightings. OnDisable cancels them. Noise alerts set a flag and
 * location that clear after a delay.
 */
using UnityEngine;
using System.Collections.Generic;

namespace AIDesigner
{
    [AddComponentMenu("AI Designer/Sensors/Add Awareness Sensor")]
    [RequireComponent(typeof(PerformanceCache))]
    public class Awareness : Base
    {

        public Color colorSightRangeEditor = Color.blue;

        [Header("How far can the AI see?")]
        [Range(0f, 999f)]
        public float sightRange = 75.0f;

        [Range(0f, 360f)]
        [Header("Field of View Angle")]
        public float angleOfSight = 300.0f;

        [Header("Check for Line of Sight?")]
        public bool checkLOS = true;

        [Header("Noise Detection")]
        public bool hearingEnabled = true;
        /// <summary>
        /// Seconds after each alert before noiseDetected clears; every alert queues its own reset
        /// call.
        /// </summary>
        public float noiseSensorResetTime = 5.0f;

        [Header("Sight Position")]
        public Transform scannerPosition;

        [Header("Feet Position (optional)")]
        public Transform basePosition;

        [Header("Set hostile factions:")]
        public string[] enemyFactions;

        [Header("Set friendly factions: (exclude AI own tag)")]
        public string[] friendlyFactions;



        [HideInInspector]
        [Header("Faction Awareness")]
        public List<GameObject> enemyList = new List<GameObject>();

        [HideInInspector]
        public List<GameObject> lastSightedEnemyList = new List<GameObject>();

        [HideInInspector]
        public List<GameObject> allyList = new List<GameObject>();

        [Header("AI Memory")]
        public float memoryResetTime = 10.0f;

        [Header("Response Time Delay")]
        [Range(.1f, 3.0f)]
        public float updateTime = 0.5f;

        [HideInInspector]
        public bool noiseDetected;

        [HideInInspector]
        public Vector3 lastNoiseLocation;

        private PerformanceCache performanceCache;
        [HideInInspector]
        public Collider[] objectsWithinSight = new Collider[99];

        public bool isInAir;
        /// <summary>
        /// Filled by the ground probe and valid only while isInAir is false.
        /// </summary>
        public RaycastHit groundHit;



        /// <summary>
        /// Linear search by reference through the remembered sightings.
        /// </summary>
        bool WasRecentlySighted(GameObject enemy)
        {
            if (lastSightedEnemyList == null || lastSightedEnemyList.Count == 0) return false;

            for (int i = 0; i < lastSightedEnemyList.Count; i++)
            {
                if (enemy == lastSightedEnemyList[i]) return true;
            }

            return false;
        }


        public void Scan(GameObject _target)
        {

        }


        /// <summary>
        /// Casts up to three lines from the scanner: to the target's pivot, to its mid-height and
        /// to its top. It passes as soon as the first thing hit is the target's own transform. For
        /// a collider 2 units tall, offsetY is 1, so the points are y+0, y+1 and y+2.
        /// </summary>
        bool HasLineOfSight(Transform enemyFound)
        {
            if (checkLOS == false) return true;

            RaycastHit hit;
            // Default half-height for targets without a collider.
            float offsetY = 0.5f;

            if (enemyFound.gameObject.GetComponent<Collider>() != null)
            {
                offsetY = enemyFound.gameObject.GetComponent<Collider>().bounds.size.y / 2f;
            }

            // A linecast that hits nothing ends the checks with false.
            if (Physics.Linecast(scannerPosition.position, enemyFound.position, out hit))
            {
                if (hit.transform == enemyFound) return true;
                else if (Physics.Linecast(scannerPosition.position, new Vector3(enemyFound.position.x, enemyFound.position.y + offsetY, enemyFound.position.z), out hit))
                {
                    if (hit.transform == enemyFound) return true;
                    else if (Physics.Linecast(scannerPosition.position, new Vector3(enemyFound.position.x, enemyFound.position.y + (offsetY * 2f), enemyFound.position.z), out hit))
                    {
                        if (hit.transform == enemyFound) return true;
                        else return false;
                    }
                }
            }
            return false;
        }


        bool IsInFieldOfView(Transform enemyFound)
        {
            Vector3 enemyDirection = enemyFound.transform.position - scannerPosition.position;
            // Vector3.Angle is unsigned (0–180), so the cone is symmetric around forward.
            float angleToEnemy = Vector3.Angle(enemyDirection, scannerPosition.forward);
            return angleToEnemy <= angleOfSight / 2f;
        }


        /// <summary>
        /// Counts tracked enemies and allies within _range of the scanner by comparing squared
        /// distances, which avoids square roots. The ally count starts at 1 for this AI. Example: 4
        /// enemies and 2 allies in range gives allies 3, and round(4/3) returns 1.
        /// </summary>
        public float CalculateEnemyToAllyRatio(float _range)
        {
            int enemies = 0;
            int allies = 1;

            foreach (GameObject enemy in enemyList)
            {

                Vector3 distV = enemy.transform.position - scannerPosition.position;
                float sqrLen = distV.sqrMagnitude;
                if (sqrLen <= _range * _range)
                {
                    enemies += 1;
                }
            }

            foreach (GameObject ally in allyList)
            {

                Vector3 distV = ally.transform.position - scannerPosition.position;
                float sqrLen = distV.sqrMagnitude;
                if (sqrLen <= _range * _range)
                {
                    allies += 1;
                }
            }

            // When only this AI is counted, the raw enemy count is returned.
            if (allies == 0 || allies == 1)
            {
                return enemies;
            }

            return Mathf.Round((float)enemies / allies);
        }


        void Start()
        {
            performanceCache = GetComponent<PerformanceCache>();
            if (scannerPosition == null) scannerPosition = transform;
            // Gives a second chance to fill scannerPosition one second later.
            Invoke("DelayStart", 1f);
        }


        public void ReceiveNoiseAlert(Vector3 noiseLocation)
        {
            if (!hearingEnabled) return;
            noiseDetected = true;
            lastNoiseLocation = noiseLocation;
            // The location is overwritten by each new alert.
            Invoke("ResetNoiseSensor", noiseSensorResetTime);
        }


        void ResetMemory()
        {
            lastSightedEnemyList.Clear();
        }

        void ResetNoiseSensor()
        {
            noiseDetected = false;
        }


        // Checks a raycast below the entity
        public void UpdateGroundAwareness()
        {
            Vector3 myOrigin;
            if (basePosition != null)
            {
                myOrigin = basePosition.position;
            }
            else
            {

                myOrigin = performanceCache.transform_cache.position;
            }

            // The ray starts 0.1 above the origin and is 0.5 long, so ground up to 0.4 below the
            // origin counts as grounded.
            if (Physics.Raycast(new Vector3(myOrigin.x, myOrigin.y + 0.1f, myOrigin.z), new Vector3(0, -1, 0), out groundHit, 0.5f))
            {
                isInAir = false; //ground raycast hits something, no gravity
            }
            else
            {
                isInAir = true; //ground raycast hits nothing, apply gravity
            }

        }


        void OnDrawGizmosSelected()
        {
            Gizmos.color = colorSightRangeEditor;
            Gizmos.DrawWireSphere(transform.position, sightRange);
        }



        /// <summary>
        /// Scans the whole array and returns true if any entry equals the faction.
        /// </summary>
        public bool IsObjectEnemy(string targetName)
        {
            bool result = false;
            foreach (string enemyTag in enemyFactions)
            {
                if (enemyTag == targetName)
                {
                    result = true;
                }
            }
            return result;
        }


        /// <summary>
        /// Same matching as IsObjectEnemy, against the friendly list.
        /// </summary>
        public bool IsObjectAlly(string targetName)
        {
            bool result = false;
            foreach (string allyTag in friendlyFactions)
            {
                if (allyTag == targetName)
                {
                    result = true;
                }
            }
            return result;
        }


        public void DelayStart()
        {
            if (scannerPosition == null)
            {
                scannerPosition = performanceCache.transform_cache;
            }
        }

        void OnEnable()
        {
            // Jobs are invoked by method name, so these strings must match the method names.
            InvokeRepeating("UpdatePlayerArrays", updateTime, updateTime);
            InvokeRepeating("UpdateGroundAwareness", 0.1f, 0.1f);
            InvokeRepeating("ResetMemory", memoryResetTime, memoryResetTime);
        }

        void OnDisable()
        {
            // This also cancels a pending ResetNoiseSensor, so noiseDetected keeps its value while
            // disabled.
            CancelInvoke();
        }

        // Main Sight System
        public void UpdatePlayerArrays()
        {
            enemyList.Clear();
            allyList.Clear();

            objectsWithinSight = new Collider[10];

            objectsWithinSight = Physics.OverlapSphere(scannerPosition.position, sightRange);
            for (int i = 0; i < objectsWithinSight.Length; i++)
            {
                // Uses the object that owns the hit collider, which may be a child of the scored
                // entity.
                GameObject foundObject = objectsWithinSight[i].transform.gameObject;

                Identity identity = foundObject.GetComponent<Identity>();
                if (identity == null) continue;
                // An object with several colliders appears several times in the overlap result;
                // this skips repeats.
                if (enemyList.Contains(foundObject) || allyList.Contains(foundObject)) continue;

                // Excludes this AI's own object.
                if (foundObject != gameObject && identity != null)
                {
                    // Faction check (allows for more than 1 enemy faction
                    if (IsObjectEnemy(identity.faction))
                    {
                        // First check optmized. Check if it is in front, second check is less optimized. Expensive//LOS is expensive
                        if (IsInFieldOfView(foundObject.transform) && HasLineOfSight(foundObject.transform))
                        {
                            enemyList.Add(foundObject);


                            if (!WasRecentlySighted(foundObject))
                            {
                                if (foundObject.GetComponent<Health>() != null)
                                {
                                    // The sighting is remembered when Health is disabled or alive.
                                    // An enemy with enabled Health that is not alive is listed as
                                    // visible but not remembered.
                                    if (foundObject.GetComponent<Health>().enabled == false || foundObject.GetComponent<Health>().alive == true)
                                    {
                                        lastSightedEnemyList.Add(foundObject);
                                    }
                                }
                                else
                                {
                                    lastSightedEnemyList.Add(foundObject);
                                }
                            }
                        }

                    }
                    //ally check (exlude own tag)
                    else if (IsObjectAlly(identity.faction))
                    {
                        // Allies need neither field of view nor line of sight.
                        allyList.Add(foundObject);
                    }
                }
            }

        }
    }

}
