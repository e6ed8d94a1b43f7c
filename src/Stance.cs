/*
 * Holds one Inspector-editable set of stance options: optional capsule collider dimensions, an
 * animator bool name, and move-speed changes that can be set, multiplied or reverted, each
 * switched by its own flag.
 */
using System;

using UnityEngine;
using UnityEngine.Events;

namespace AIDesigner
{
    [Serializable]
    public struct Stance{

        public String name;
        
        [Header("Capsule Collider settings")]
        public bool changeColliderSettings;
        public float colliderHeight;
        public float colliderRadius;
        public Vector3 colliderCenter;
        
        [Header("Animation Bool setting")]
        public String animBoolName;

        [Header("Keep other animation bools enabled?")]
        public bool keepOtherBoolsEnabled;

        [Header("New Move Speed?")]
        public bool changeSpeed;
        public float newMaxSpeed;

        [Header("Multiply Current Move Speed?")]
        public bool multiplySpeed;
        public float speedMultiplier;

        [Header("Revert to original move speed?")]
        public bool revertMoveSpeed;


        /// <summary>
        /// Sets usable defaults that default(Stance) would not give; a zero-filled struct would
        /// have radius 0 and speedMultiplier 0, which would zero the speed.
        /// </summary>
        public Stance(int n){
            name = "";
            changeColliderSettings = false; 
            colliderHeight = 2f; 
            colliderRadius = .5f;
            animBoolName = "";
            colliderCenter = Vector3.zero;
            keepOtherBoolsEnabled = false;
            changeSpeed = false; revertMoveSpeed = false;
            newMaxSpeed = 0f; 
            // A multiplier of 1 leaves speed unchanged if multiplySpeed is switched on without
            // editing the value.
            multiplySpeed = false; speedMultiplier = 1f;
        }
    }
}
