/*
 * Serializable emotional state holding runtime happiness, friendliness and fear, plus base change
 * multipliers that default to 1.
 */
using System;
using UnityEngine;
namespace AIDesigner
{
    [Serializable]
    public class Personality
    {
        [Header("--- LIVE STATUS (RUNTIME) ---")]
        [Range(-100,100)] public float happiness; 
        [Range(-100,100)] public float friendliness; 
        [Range(-100,100)] public float fear;
        [Header("--- BASE MULTIPLIERS SETTING ---")]
        [Range(-100,100)] public float baseHappyChangeFactor=1;
        [Range(-100,100)] public float baseFriendlyChangeFactor=1;
        [Range(-100,100)] public float baseFearChangeFactor=1;
    }
}
