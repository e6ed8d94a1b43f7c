/*
 * Periodically checks the agent's health, the enemy-to-ally ratio around it and two brain flags.
 * When any enabled test passes, it tells nearby allies that carry an AISignalReceiver to move to
 * the agent and sends them a signal string. Start resolves dependencies and schedules the
 * repeating check, and Backup does the broadcast.
 */
using UnityEngine;

namespace AIDesigner
{
    [RequireComponent(typeof(PerformanceCache))]
    [AddComponentMenu("AI Designer/Controllers/Call Backup Controller")]
    public class CallBackupController : Base
    {
        PerformanceCache pc;
        [Range(0.1f, 5.0f)]
        [Header("INTERVAL (Lower=Realistic & More CPU Usage!)")]
        public float processInterval = 1.5f;
        [Header("MESSAGE TO SEND? (add to Ally Brain component)")]
        public string backupSignal = "HELP";
        [Header("CALL BACKUP ONLY ONCE (BOT LIFETIME)")]
        public bool onlyOnce;
        /// <summary>
        /// Set after the first broadcast. With onlyOnce, the next trigger cancels the repeating
        /// check instead of broadcasting again.
        /// </summary>
        bool alreadyCalled = false;
        [Header("CALL BACKUP WHEN BELOW HEALTH?")]
        public bool testBelowHealth = true;
        [Range(0f, 100.0f)]
        public float healthPercentage = 35.0f;
        [Header("CALL BACKUP WHEN OUTNUMBERED? (Ratio Enemies / Allies)")]
        public bool testOutnumbered = true;
        public float ratio = 3.0f;
        public float distanceToTest = 10.0f;
        [Header("CALL BACKUP ON FLAG ACTIVE?")]
        public bool testFlagActive = true;
        public string thisFlagActive = "";
        [Header("CALL BACKUP ON FLAG IN-ACTIVE?")]
        public bool testFlagNotActive = true;
        public string thisFlagNotActive = "";
        float sqrDistance;
        [Header("SECONDS TO RESET AFTER CALLING BACKUP?")]
        public float secondsToReset = 30.0f;

        void Start()
        {
            pc = GetComponent<PerformanceCache>();
            // Squared once so Backup can compare squared distances; 10 gives 100, so an ally 8
            // units away (64) is in range.
            sqrDistance = distanceToTest * distanceToTest;
            // Awareness is always required because Backup reads its ally list, while brain and
            // health matter only for their tests. Any missing dependency disables the component,
            // and the early return skips scheduling.
            if ((testFlagActive || testFlagNotActive) && pc.brain == null)
            {
                Utils.LogWarning("Call Backup Controller", "Your agent (" + gameObject.name + ") does not have a pc.brain component attached! Please add one.");
                enabled = false;
            }
            if (pc.awareMod == null)
            {
                Utils.LogWarning("Call Backup Controller", "Your agent (" + gameObject.name + ") does not have a Awareness component attached! Please add one.");
                enabled = false;
            }
            if (testBelowHealth && pc.healthMod == null)
            {
                Utils.LogWarning("Call Backup Controller", "Your agent (" + gameObject.name + ") does not have a Health component attached! Please add one.");
                enabled = false;
            }
            if (!enabled)
            {
                return;
            }
            // The first check runs after one interval, then repeats at that interval.
            InvokeRepeating("CheckBackup", processInterval, processInterval);
        }

        public void CheckBackup()
        {
            // The else-if chain means a tick broadcasts at most once: health first, then
            // outnumbering, then the two flags.
            if (testBelowHealth && pc.healthMod.GetHealthPercentage() <= healthPercentage)
            {
                Backup();
            }
            else if (testOutnumbered && pc.awareMod.CalculateEnemyToAllyRatio(distanceToTest) >= ratio)
            {
                Backup();
            }
            else if (testFlagActive && pc.brain.GetFlag(thisFlagActive))
            {
                Backup();
            }
            else if (testFlagNotActive && !pc.brain.GetFlag(thisFlagNotActive))
            {
                Backup();
            }
        }

        void Backup()
        {
            if (onlyOnce && alreadyCalled)
            {
                // Reached on the first trigger after the one broadcast, so checking stops only
                // then.
                CancelInvoke("CheckBackup");
            }
            else
            {
                foreach (GameObject ally in pc.awareMod.allyList)
                {
                    AISignalReceiver receiver = ally.GetComponent<AISignalReceiver>();
                    if (receiver != null)
                    {
                        if ((pc.transform_cache.position - ally.transform.position).sqrMagnitude <= sqrDistance)
                        {
                            receiver.SetDestination(pc.transform_cache.position);
                            receiver.Send(backupSignal);
                        }
                    }
                }
                // Set even if no ally was in range, so that broadcast still counts as the one
                // call.
                alreadyCalled = true;
            }
        }
    }
}
