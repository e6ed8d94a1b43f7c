using System.Linq;
using UnityEngine;
using UnityEngine.AI;
using UnityEngine.SceneManagement;

//################ Controller Template ################//
namespace AIDesigner
{
    // This class tells Unity that you need the PerformanceCache script on your 3D model if you want this script to run properly.
    [RequireComponent(typeof(PerformanceCache))]
    public class ControllerTemplate : Base
    {
        // DO NOT ADD or USE THIS ANYWHERE!
        [Header("DO NOT ADD or USE THIS ANYWHERE!")]
        public string why = "Used by Dev Team for testing features";

        // Fetch the performance cache script from the 3D model.
        PerformanceCache performanceCache;

        private void FixedUpdate()
        {
        }

        private void Start()
        {
            // RequireComponent makes Unity attach PerformanceCache to this GameObject, so this
            // lookup should find it and leave the field non-null.
            performanceCache = GetComponent<PerformanceCache>();
        }
    }
}
