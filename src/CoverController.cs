using UnityEngine;

namespace AIDesigner {
    // This script works out where AI can take cover: from manually placed cover spots, from nearby
    // scene geometry found dynamically, or both.
    [AddComponentMenu("AI Designer/Controllers/Cover Controller")]
    [RequireComponent(typeof(PerformanceCache))]

    public class CoverController : Base {
        // These are the objects that make up the manual cover points for the AI (found using the 'CoverSpot' tag)
        private GameObject[] cover_points;
        //
        [HeaderAttribute("Prefer what size of cover spot?")]
        public HowHighOrLowIsCover sizePreference;
        public enum HowHighOrLowIsCover {
            LetAIDecide,
            Low,
            Medium,
            High
        }
        // Whether or not you want complex cover algorithms - these take more CPU but improve AI's ability to actively 
        // dynamically find cover spots in a non-obvious way by also checking the diagonal directions.
        [HeaderAttribute("Complex Algorithms? (uses more CPU)")]
        public bool useDeepAnalysis = true;

        // Dependency reference for other scripts this script might want access to
        PerformanceCache perfCache;
        //
        // Whether or not you want the AI to use dynamic way of deciding where they can hide , or manual cover spots using
        // the designer, or both, for more complex requirements.
        [HeaderAttribute("Use which cover locations?")]
        public PreferManualElseDynamicCoverLocation coverLocation;
        public enum PreferManualElseDynamicCoverLocation {
            DynamicAndManual, // Dynamically searches intelligently and manual for cover spots
            DynamicOnly, // Dynamically searches intelligently only
            ManualOnly // Fixed cover spots that you manually set only
        }

        [HeaderAttribute("How far to find cover?")]
        [Range(1, 100)]
        public float proximity = 50.0F;
        // The offset in units above where the AI calculates eyesight and weaponsight etc
        private float get_height_for_cover_point = 0.6f;
        //
        // Editor 
        public Color editorColor = Color.yellow;

        // Who knows...some cover points might work if they can match the rotation of whatever
        // real world object that you've chosen as cover.
        public bool matchCoverPointRotation = true;

        [HeaderAttribute("{ EFFECTS-BUILDER INTEGRATION }")]
        public string onMovingToCover = "";

        void Start()
        {
            perfCache = GetComponent<PerformanceCache>();
            // Cover spots are collected only once here, so objects tagged 'CoverSpot' after Start
            // are never considered.
            Default_Common_Setup();
            // Both LetAIDecide and Medium fall through to 0.6. High uses 2.0 and Low uses 0.1.
            if (sizePreference == HowHighOrLowIsCover.High) {
                get_height_for_cover_point = 2.0f;
            } else if (sizePreference == HowHighOrLowIsCover.Low) {
                get_height_for_cover_point = 0.1f;
            } else {
                // Medium
                get_height_for_cover_point = 0.6f;
            }
        }
        void OnDrawGizmos() {
            Gizmos.color = editorColor;
            // The sphere radius is both the manual spot search range and the length of every cover
            // ray.
            Gizmos.DrawWireSphere(transform.position, proximity);
        }
        public Vector3 GetBestCoverSpot() {
            if (coverLocation == PreferManualElseDynamicCoverLocation.DynamicAndManual) {
                return CoverMethod_DynamicAndManualCover();
            } else if (coverLocation == PreferManualElseDynamicCoverLocation.DynamicOnly) {
                return CoverMethod_FreeformNavmeshAndDynamicCoverOnly();
            } else if (coverLocation == PreferManualElseDynamicCoverLocation.ManualOnly) {
                return CoverMethod_ManualCoverOnly();
            }
            // Both failed so return nothing
            currentCoverTransform = null;
            return Vector3.zero;
        }

        // Variable that returns the current cover spot's transform if you want it
        private Transform currentCoverTransform;

        /// <summary>
        /// This is only set by the manual search path, and it is null when no manual spot was
        /// chosen.
        /// </summary>
        public Transform GetCurrentManualCoverTransform() {
            return currentCoverTransform;
        }

        private Vector3 CoverMethod_DynamicAndManualCover()
        {
            float best_distance_1 = 10000f;
            float best_distance_2 = 10000f;

            Vector3 spot_1 = Vector3.zero;
            Vector3 spot_2 = Vector3.zero;

            spot_1 = FindBestCoverSpot();
            best_distance_1 = Vector3.Distance(perfCache.transform_cache.position, spot_1);
            // Vector3.zero is the "no spot" value throughout, so a real cover spot exactly at the
            // world origin counts as none. Giving a missing spot a distance of 10000 makes any
            // found spot win the comparison below.
            if (spot_1 == Vector3.zero) {
                best_distance_1 = 10000f;
            }

            // When the dynamic spot wins, currentCoverTransform still holds the manual transform
            // that FindBestCoverSpot set above.
            spot_2 = GetDynamicSpot();
            best_distance_2 = Vector3.Distance(perfCache.transform_cache.position, spot_2);
            if (spot_2 == Vector3.zero) {
                best_distance_2 = 10000f;
            }

            // Ties go to the manual spot. If neither spot was found, both distances are 10000, so
            // this branch returns spot_1, which is Vector3.zero.
            if (best_distance_1 <= best_distance_2) {
                return spot_1;
            } else if (best_distance_2 < best_distance_1) {
                return spot_2;
            }

            return Vector3.zero;
        }

        private Vector3 CoverMethod_FreeformNavmeshAndDynamicCoverOnly()
        {
            Vector3 findCoverHere = Vector3.zero;
            findCoverHere = GetDynamicSpot();
            if (findCoverHere != Vector3.zero) {
                return findCoverHere;
            }
            return Vector3.zero;
        }

        private Vector3 CoverMethod_ManualCoverOnly()
        {
            Vector3 findCoverHere = Vector3.zero;
            findCoverHere = FindBestCoverSpot();
            if (findCoverHere != Vector3.zero) {
                return findCoverHere;
            }
            return Vector3.zero;
        }

        private Vector3 FindBestCoverSpot()
        {
            float best_distance = 10000f;
            float temp_best_distance = 0f;

            GameObject closest_selection = null;
            if (cover_points.Length > 0) {
                foreach (GameObject go in cover_points) {
                    temp_best_distance = Vector3.Distance(perfCache.transform_cache.position, go.transform.position);
                    //
                    if (temp_best_distance <= proximity) // if it's in range
                    {
                        // A strict "<" means the earliest spot in the array wins a tie. Range is
                        // inclusive: a spot at exactly proximity still qualifies.
                        if (temp_best_distance < best_distance) {
                            best_distance = temp_best_distance;
                            closest_selection = go; // Finds best distance
                        }
                    }
                }
            }

            // Every call sets currentCoverTransform, to the chosen spot or to null, so it always
            // reflects the last manual search.
            if (closest_selection != null) {
                currentCoverTransform = closest_selection.transform;
                return closest_selection.transform.position;
            }
            currentCoverTransform = null;
            return Vector3.zero;
        }

        //
        private void Default_Common_Setup() {
            // We only look for cover spots by tags!
            cover_points = GameObject.FindGameObjectsWithTag("CoverSpot");
            // Security Measure, let them know
            if (coverLocation == PreferManualElseDynamicCoverLocation.DynamicAndManual || coverLocation == PreferManualElseDynamicCoverLocation.ManualOnly) {
                // Only ManualOnly disables the component. DynamicAndManual with no tagged spots
                // stays enabled and relies on the dynamic search.
                if (coverLocation == PreferManualElseDynamicCoverLocation.ManualOnly && cover_points.Length == 0) {
                    // Make sure to disable otherwise it's weird how it works.
                    Utils.LogWarning("Cover Controller", "No manual cover spots found, but you selected Manual cover points on your AI. Please insert manual cover spots tagged as 'CoverSpot'");
                    enabled = false;
                }
            }
        }

        private Vector3 GetDynamicSpot()
        {

            // Closest = 1 furthest = 10000
            float RayCastDistanceRequired = 10000f;
            //
            Vector3 itemTargetPos = Vector3.zero;
            //

            Vector3 origin = new Vector3(perfCache.transform_cache.position.x, perfCache.transform_cache.position.y + get_height_for_cover_point, perfCache.transform_cache.position.z);
            // I assume that it's huge so there are no objects near it initially!
            // Start anaylsis
            //
            RaycastHit hit;
            Vector3 fwd = perfCache.transform_cache.TransformDirection(Vector3.forward); // Front
            Vector3 right = perfCache.transform_cache.TransformDirection(Vector3.right); // Right
            Vector3 left = perfCache.transform_cache.TransformDirection(-Vector3.right); // Left
            Vector3 bck = perfCache.transform_cache.TransformDirection(-Vector3.forward); // Backwards
            // Now for complex cover analysis
            Vector3 angleOne = Vector3.zero;
            Vector3 angleTwo = Vector3.zero;
            Vector3 angleThree = Vector3.zero;
            Vector3 angleFour = Vector3.zero;
            //
            angleOne = (perfCache.transform_cache.forward + perfCache.transform_cache.right).normalized;
            angleTwo = (perfCache.transform_cache.forward - perfCache.transform_cache.right).normalized;
            angleThree = (-perfCache.transform_cache.forward + perfCache.transform_cache.right).normalized;
            angleFour = (-perfCache.transform_cache.forward - perfCache.transform_cache.right).normalized;

            // The nearest hit over all directions wins. Because the later checks use a strict "<",
            // an equal distance keeps the earlier direction, in the order forward, right, left,
            // back, then angleOne, angleTwo, angleFour, angleThree. The returned value is the hit
            // point on the surface itself. With no hit it stays Vector3.zero.
            if (Physics.Raycast(origin, fwd, out hit, proximity)) {
                itemTargetPos = hit.point;
                RayCastDistanceRequired = hit.distance;
            }
            if (Physics.Raycast(origin, right, out hit, proximity) && hit.distance < RayCastDistanceRequired) {
                RayCastDistanceRequired = hit.distance;
                itemTargetPos = hit.point;
            }
            if (Physics.Raycast(origin, left, out hit, proximity) && hit.distance < RayCastDistanceRequired) {
                RayCastDistanceRequired = hit.distance;
                itemTargetPos = hit.point;
            }
            if (Physics.Raycast(origin, bck, out hit, proximity) && hit.distance < RayCastDistanceRequired) {
                RayCastDistanceRequired = hit.distance;
                itemTargetPos = hit.point;
            }
            if (useDeepAnalysis) {
                // Perform complex cover spots
                //
                if (Physics.Raycast(origin, angleOne, out hit, proximity) && hit.distance < RayCastDistanceRequired) {
                    RayCastDistanceRequired = hit.distance;
                    itemTargetPos = hit.point;
                }

                if (Physics.Raycast(origin, angleTwo, out hit, proximity) && hit.distance < RayCastDistanceRequired) {
                    RayCastDistanceRequired = hit.distance;
                    itemTargetPos = hit.point;
                }

                if (Physics.Raycast(origin, angleFour, out hit, proximity) && hit.distance < RayCastDistanceRequired) {
                    RayCastDistanceRequired = hit.distance;
                    itemTargetPos = hit.point;
                }

                if (Physics.Raycast(origin, angleThree, out hit, proximity) && hit.distance < RayCastDistanceRequired) {
                    RayCastDistanceRequired = hit.distance;
                    itemTargetPos = hit.point;
                }
            }
            //
            return itemTargetPos;
        }
    }

}
