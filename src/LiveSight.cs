/*
 * Serializable settings that toggle periodic live sight scanning and set its interval in seconds.
 */
using System;
using UnityEngine;
namespace AIDesigner
{
    [Serializable]
    public class LiveSight
    {
        [Header("Enabling LIVE-SIGHT is CPU intensive!")]
        public bool enable;
        [Header("How often to update? (seconds)")]
        public float scanInterval = 1.5f; 
    }
}
