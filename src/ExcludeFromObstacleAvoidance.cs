using UnityEngine;
using UnityEngine.AI;
using UnityEngine.Profiling;
#if UNITY_EDITOR
using UnityEditor;
using UnityEditor.SceneManagement;
using UnityEditor.AI;
#endif

namespace AIDesigner
{
    //USE THIS COMPONENT TO EXCLUDE AGENTS FROM OBSTACLE AVOIDANCE
    [AddComponentMenu("AI Designer/Misc Helpers/Exclude From Obstacle Avoidance")]
    public class ExcludeFromObstacleAvoidance : Base
    {
        
    }

   }
