/*
 * Serializable data for a named need: a current value, bounds for random per-second drift, and
 * conditions naming flags to enable or disable while the value lies in a range.
 */
using System;
using UnityEngine;

namespace AIDesigner
{
    [Serializable]
    public class NeedCondition
    {
        //Condition to check need against:
        [Header("IF this need is between minVal...")]
        [Range(-100,100)]public float minVal;
        [Header("...AND maxVal")]
        [Range(-100,100)] public float maxVal;
        [Header("THEN activate this flag: (leave blank if no)")]
        public string enableThisFlag = "";
        [Header("AND deactivate this flag: (leave blank if no)")]
        public string disableThisFlag = "";
    }
    
    [Serializable]
    public class Need
    {
        [Header("Name of need (identifier)")]
        public string varName = ""; 
        [Header("Initial and Current Value:")]
        [Range(-100,100)] public float value;
        [Header("Insert conditions to auto-activate flags")]
        public NeedCondition[] needConditions;
        //auto  increase
        [Header("Random +/- per sec (No random = make same)")]
        public float minIncreasePerSec=0.3f;
        public float maxIncreasePerSec=5;
    }

}
