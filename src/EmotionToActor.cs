/*
 * Holds per-actor emotion data: Inspector-set baseline friendliness, fear and happiness for each
 * actor type or name, plus a runtime list of memory entries with current values and custom scores.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
namespace AIDesigner
{
    [Serializable]
    public class EmotionToActor
    {
       

        [Header("EMOTION FACTOR BASE SETTINGS")]
        public Settings[] settings;
        [Serializable]
        public class Settings
        {
            public ActorType actorType;
            public string actorName="";
            /// <summary>
            /// Range only limits the Inspector slider, so code can still assign values outside -100
            /// to 100.
            /// </summary>
            [Range(-100,100)] public float baseFriendliness;
            [Range(-100,100)] public float baseFear;
            [Range(-100,100)] public float baseHappiness;
        }
        [Serializable]
        public class Memory
        {
            public ActorType actorType;
            public string actorName="";
            public float friendliness;
            public float happiness;
            public float fear;
            public CustomScore[] customScores;
            /// <summary>
            /// The constructor takes happiness before fear, unlike the field order, and leaves
            /// customScores unassigned.
            /// </summary>
            public Memory(string name, ActorType type, float friendlinessValue, float happinessValue, float fearValue) { actorName = name; actorType = type; friendliness = friendlinessValue; happiness = happinessValue; fear = fearValue; }
        }
        [Header("EMOTIONAL MEMORY (RUNTIME USE)")]
        public List<Memory> memory;
    }
}
