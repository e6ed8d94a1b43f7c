/*
 * Periodically alerts nearby agents of chosen factions to a noise at this object's position. Start
 * caches the transform and, if autoStart is set, schedules EmitNoise to repeat; the isRunning flag
 * keeps that schedule from being added twice. Each emission calls ReceiveNoiseAlert on colliders
 * in range whose Identity faction is listed.
 */
using UnityEngine;

namespace AIDesigner {
    [AddComponentMenu("AI Designer/Environment Emitters/Add Noise Emitter")]
    public class NoiseEmitter : Base {
        Transform thisTransform;
        bool isRunning = false;

        [Header("SHOULD THIS OBJECT EMIT NOISE?")]
        public bool sendNoise = true;
        public bool autoStart = true;

        [Header("HOW OFTEN TO SEND NOISE ALERTS?")]
        public float sendNoiseInterval = 2f;

        [Header("NOISE DISTANCE")]
        public float noiseDistance = 3f;

        [Header("WHICH FACTIONS SHOULD BE ALERTED?")]
        public string[] alertFactions;

        void Start() {
            thisTransform = transform;

            if (autoStart)
                StartSendingNoise();
        }

        public void StartSendingNoise() {
            if (sendNoise && !isRunning) {
                // With an interval of 2, the first alert fires 2 seconds after starting, then
                // every 2 seconds.
                InvokeRepeating("EmitNoise", sendNoiseInterval, sendNoiseInterval);
                isRunning = true;
            }
        }

        public void StopSendingNoise() {
            CancelInvoke("EmitNoise");
            isRunning = false;
        }

        public void EmitNoise() {
            if (sendNoise && thisTransform != null) {
                // A zero-length cast returns every collider overlapping the sphere of radius
                // noiseDistance.
                RaycastHit[] hits = Physics.SphereCastAll(thisTransform.position, noiseDistance, thisTransform.up, 0f);
                foreach (RaycastHit hit in hits) {
                    if (hit.collider != null && hit.collider.GetComponent<Identity>() != null && hit.collider.GetComponent<Awareness>() != null && alertFactions.Length != 0) {
                        // A faction listed twice alerts the same collider twice.
                        foreach (string faction in alertFactions) {
                            if (hit.collider.GetComponent<Identity>().faction == faction) {
                                hit.collider.GetComponent<Awareness>().ReceiveNoiseAlert(thisTransform.position);
                            }
                        }
                    }
                }
            }
            else {
                // Clearing sendNoise, or emitting before Start caches the transform, ends the
                // repeating schedule.
                StopSendingNoise();
            }
        }
    }
}
