/*
 * Builds small scenes of GameObjects on a stepped engine loop and checks the sensing and targeting
 * modules: PerformanceCache, Awareness sight, hearing and ground checks, NoiseEmitter,
 * TargetController strategies and ranges, Identity data, CallBackupController and AgentInteract.
 * Each test calls EngineLoop.Reset first, builds its objects (agents usually inactive while their
 * fields are set), switches them on, then advances simulated time with Step or Run before
 * asserting on the public state. The helpers Actor, Seer and Shooter layer on each other: a
 * detectable body, then an inactive Awareness agent, then a TargetController on top. Some tests
 * also read Debug.logLines to check warnings.
 */
using System.Collections.Generic;
using UnityEngine;
using Xunit;

namespace AIDesigner.Tests
{
    // Records the messages an object receives through SendMessage.
    public class MessageLog : MonoBehaviour
    {
        /// <summary>
        /// Counters read by the AgentInteract test; each handler's name matches a SendMessage name
        /// set in that test.
        /// </summary>
        public int interacted, collected;
        public Transform lastObject;
        void OnInteract() { interacted++; }
        void Collect() { collected++; }
        /// <summary>
        /// Receives the sender's Transform as the message argument, so the test can check which
        /// object was reported back to the caller.
        /// </summary>
        void Touched(Transform t) { lastObject = t; }
    }

    public class SensingTests
    {
        /// <summary>
        /// Every actor gets a CapsuleCollider, which physics queries can hit, and an Identity
        /// carrying the faction that Awareness compares with its enemy and friendly lists.
        /// </summary>
        static GameObject Actor(string name, string faction, Vector3 pos)
        {
            var go = new GameObject(name);
            go.transform.position = pos;
            go.AddComponent<CapsuleCollider>();
            go.AddComponent<Identity>().faction = faction;
            return go;
        }

        // Components are set up on an inactive object, as in the editor, then the object is switched on.
        static Awareness Seer(string name, string faction, Vector3 pos, string[] enemies, string[] friends)
        {
            var go = Actor(name, faction, pos);
            go.SetActive(false);
            var aware = go.AddComponent<Awareness>();
            aware.enemyFactions = enemies;
            aware.friendlyFactions = friends;
            return aware;
        }

        [Fact]
        public void PerformanceCacheFillsReferencesAndSwitchesModules()
        {
            EngineLoop.Reset();
            var go = new GameObject("Barrel");
            var rb = go.AddComponent<Rigidbody>();
            var col = go.AddComponent<BoxCollider>();
            var aware = go.AddComponent<Awareness>();
            var signal = go.AddComponent<AISignalReceiver>();
            // The test never adds PerformanceCache itself; it expects one to already be present
            // once the modules above are added.
            var cache = go.GetComponent<PerformanceCache>();
            // One 0.02 s step is enough for the cache to collect its references; brain stays null
            // because no Brain was added.
            EngineLoop.Step(0.02f);
            Assert.True(cache.isReady);
            Assert.Same(aware, cache.awareMod);
            Assert.Same(signal, cache.signalMod);
            Assert.Same(go.transform, cache.transform_cache);
            Assert.Null(cache.brain);

            cache.DisableAgent();
            Assert.False(aware.enabled);
            Assert.False(signal.enabled);
            cache.EnableAgent();
            Assert.True(aware.enabled);

            // Awareness switches off at once but the collider stays on; only after about 3.1 s of
            // loop time is the collider off and the Rigidbody kinematic.
            cache.DisableAllMovingParts();
            Assert.False(aware.enabled);
            Assert.True(col.enabled);
            EngineLoop.Run(3.1f);
            Assert.False(col.enabled);
            Assert.True(rb.isKinematic);
        }

        [Fact]
        public void AwarenessSeesEnemiesInRangeViewAndSightAndForgetsThem()
        {
            EngineLoop.Reset();
            var eye = Seer("Eye", "Red", Vector3.zero, new[] { "Blue" }, new[] { "Red" });
            // A 90 degree view allows 45 degrees either side of forward (+z). Side at (3,0,8) is
            // about 20.6 degrees off and 8.5 m away, so it is seen; Far is 30 m away, past the 20
            // m range; Behind is 180 degrees off.
            eye.sightRange = 20f;
            eye.angleOfSight = 90f;
            eye.memoryResetTime = 3f;
            var near = Actor("Near", "Blue", new Vector3(0, 0, 10));
            var side = Actor("Side", "Blue", new Vector3(3, 0, 8));
            Actor("Far", "Blue", new Vector3(0, 0, 30));
            Actor("Behind", "Blue", new Vector3(0, 0, -10));
            Actor("Wide", "Blue", new Vector3(10, 0, 6));          // 59 degrees off forward: outside a 90 degree view
            Actor("Hidden", "Blue", new Vector3(-5, 0, 10));
            // The 1x4x1 wall is centred at (-2.5,0,5), exactly halfway along the straight line
            // from the eye to Hidden at (-5,0,10), so it blocks that line of sight.
            var wall = new GameObject("Wall");
            wall.transform.position = new Vector3(-2.5f, 0, 5);
            wall.AddComponent<BoxCollider>().size = new Vector3(1, 4, 1);
            var ally = Actor("Ally", "Red", new Vector3(3, 0, 3));
            // Green is in neither faction list, so Stranger must not show up in either enemyList
            // or allyList.
            Actor("Stranger", "Green", new Vector3(-3, 0, 3));
            near.AddComponent<CapsuleCollider>().isTrigger = true;   // a second collider, as Brain adds: listed once
            ally.AddComponent<CapsuleCollider>().isTrigger = true;
            eye.gameObject.SetActive(true);

            EngineLoop.Run(0.6f);                                  // first scan, no scanner set: from its own transform
            Assert.Equal(new[] { near, side }, eye.enemyList.ToArray());
            EngineLoop.Run(1f);
            Assert.Equal(new[] { near, side }, eye.enemyList.ToArray());
            Assert.Equal(new[] { near, side }, eye.lastSightedEnemyList.ToArray());
            Assert.Equal(new[] { ally }, eye.allyList.ToArray());
            Assert.Equal(1f, eye.CalculateEnemyToAllyRatio(50f));   // 2 enemies / (self + 1 ally)
            // With a 5 m radius, Near (10 m) and Side (about 8.5 m) are both outside it while Ally
            // (about 4.2 m) is inside, so 0 enemies / (self + 1 ally) gives 0.
            Assert.Equal(0f, eye.CalculateEnemyToAllyRatio(5f));

            near.transform.position = new Vector3(0, 0, 40);
            side.transform.position = new Vector3(0, 0, 40);
            EngineLoop.Run(0.5f);
            Assert.Empty(eye.enemyList);
            Assert.Equal(2, eye.lastSightedEnemyList.Count);        // still remembered
            // Total loop time is now 0.6 + 1 + 0.5 + 1.2 = 3.3 s, just past the 3 s
            // memoryResetTime, although only 1.7 s have passed since the enemies left view.
            EngineLoop.Run(1.2f);
            Assert.Empty(eye.lastSightedEnemyList);                // memory reset at 3 s
        }

        [Fact]
        public void NoiseEmitterAlertsListedFactionsInRangeAndHearingResets()
        {
            EngineLoop.Reset();
            var blue = Seer("Blue", "Blue", new Vector3(3, 0, 0), new string[0], new string[0]);
            blue.noiseSensorResetTime = 1f;
            var green = Seer("Green", "Green", new Vector3(-3, 0, 0), new string[0], new string[0]);
            var farBlue = Seer("FarBlue", "Blue", new Vector3(20, 0, 0), new string[0], new string[0]);
            // Distances from the radio at (0,0,1): Blue about 3.16 m and Green about 3.16 m, but
            // only Blue's faction is listed; FarBlue about 20.02 m and HighBlue 20 m, both past
            // the 5 m noiseDistance.
            var highBlue = Seer("HighBlue", "Blue", new Vector3(0, 20, 1), new string[0], new string[0]);   // far above
            var radio = new GameObject("Radio");
            radio.transform.position = new Vector3(0, 0, 1);
            var noise = radio.AddComponent<NoiseEmitter>();
            noise.alertFactions = new[] { "Blue" };
            noise.noiseDistance = 5f;
            noise.sendNoiseInterval = 0.5f;
            foreach (var ear in new[] { blue, green, farBlue, highBlue }) ear.gameObject.SetActive(true);

            EngineLoop.Run(0.6f);
            Assert.True(blue.noiseDetected);
            Assert.Equal(new Vector3(0, 0, 1), blue.lastNoiseLocation);
            Assert.False(green.noiseDetected);
            Assert.False(farBlue.noiseDetected);
            Assert.False(highBlue.noiseDetected);

            noise.StopSendingNoise();
            // 1.1 s is longer than Blue's 1 s noiseSensorResetTime, so with no new noise the flag
            // has cleared.
            EngineLoop.Run(1.1f);
            Assert.False(blue.noiseDetected);

            farBlue.transform.position = new Vector3(0, 0, 4);
            // EmitNoise is checked without running the loop, so the emit is expected to set the
            // listener's flag straight away; FarBlue is now 3 m from the radio.
            noise.EmitNoise();
            Assert.True(farBlue.noiseDetected);

            blue.hearingEnabled = false;
            // Blue, about 3.16 m away, also heard the emit above; this run lets its 1 s reset
            // clear that first, so the final false can only come from hearingEnabled being off.
            EngineLoop.Run(1.1f);
            noise.EmitNoise();
            Assert.False(blue.noiseDetected);
        }

        [Fact]
        public void GroundCheckFollowsTheGroundUnderTheAgent()
        {
            EngineLoop.Reset();
            var ground = new GameObject("Ground");
            ground.transform.position = new Vector3(0, -0.5f, 0);
            // The box is 1 m thick and centred at y = -0.5, so its top face is at y = 0, where the
            // walker stands.
            ground.AddComponent<BoxCollider>().size = new Vector3(20, 1, 20);
            var aware = Seer("Walker", "Red", Vector3.zero, new string[0], new string[0]);
            aware.gameObject.SetActive(true);
            EngineLoop.Run(0.2f);
            Assert.False(aware.isInAir);
            Assert.Same(ground.transform, aware.groundHit.transform);
            // Lifted 3 m above the top face, the agent is expected to report isInAir after the
            // next checks.
            aware.transform.position = new Vector3(0, 3, 0);
            EngineLoop.Run(0.2f);
            Assert.True(aware.isInAir);
        }

        static TargetController Shooter()
        {
            var aware = Seer("Shooter", "Red", Vector3.zero, new[] { "Blue" }, new[] { "Red" });
            var targets = aware.gameObject.AddComponent<TargetController>();
            aware.memoryResetTime = 4f;
            // Starts from a flag-strategy set built with an empty name; tests fill in the flag
            // names they need.
            targets.activateStrategyOnFlag = new TargetController.ActivateStrategyOnFlag("");
            targets.enableMeleeCombat = true;
            targets.enableRangedCombat = true;
            targets.meleeRange = 2f;
            targets.shootRange = 10f;
            return targets;
        }

        [Fact]
        public void TargetControllerPicksByStrategyAndRange()
        {
            EngineLoop.Reset();
            var tc = Shooter();
            // The strategy is switched by the named Brain flag, so the Brain below must declare a
            // Flags entry with the same name.
            tc.activateStrategyOnFlag.flagTargetMostWeight = "heavy";
            var brain = tc.gameObject.AddComponent<Brain>();
            brain.aiActions = new List<AIActions>();
            brain.flags = new[] { new Flags("heavy") };
            var near = Actor("Near", "Blue", new Vector3(0, 0, 5));
            near.GetComponent<Identity>().pieceValueWeight = 0.2f;
            // Far is about 16.16 m away (sqrt(6*6 + 15*15)), with a much higher pieceValueWeight
            // (0.9) than Near (0.2).
            var far = Actor("Far", "Blue", new Vector3(6, 0, 15));
            far.GetComponent<Identity>().pieceValueWeight = 0.9f;
            var nearHealth = near.AddComponent<Health>();
            var farHealth = far.AddComponent<Health>();
            tc.gameObject.SetActive(true);

            EngineLoop.Run(2.6f);
            Assert.Same(near, tc.currentTarget);
            Assert.Equal(5f, tc.distanceToTarget, 3);
            // At 5 m Near is inside shootRange (10) but outside meleeRange (2), so only a ranged
            // attack is possible.
            Assert.True(tc.canRangedAttack);
            Assert.False(tc.canMeleeAttack);

            near.transform.position = new Vector3(0, 0, 1.5f);
            EngineLoop.Run(0.5f);
            Assert.Equal(new Vector3(0, 0, 1.5f), tc.currentTargetPoint);
            Assert.True(tc.canMeleeAttack);
            Assert.False(tc.canRangedAttack);

            brain.SetFlag("heavy", true);                          // strategy from the Brain's flag
            EngineLoop.Run(1f);
            Assert.Equal(TargetStrategy.TargetMostWeight, tc.targetStrategy);
            Assert.Same(far, tc.currentTarget);
            Assert.False(tc.canMeleeAttack || tc.canRangedAttack);   // 16 m: out of both ranges

            var crate = new GameObject("Crate");
            // A custom target replaces the chosen enemy even though the crate has no Identity or
            // collider.
            tc.SetCustomTarget(crate);
            EngineLoop.Run(0.5f);
            Assert.Same(crate, tc.currentTarget);
            // With the "heavy" flag still set, resetting the strategy is expected to leave
            // TargetMostWeight in place.
            tc.ResetTargetStrategyToOriginal();
            Assert.Equal(TargetStrategy.TargetMostWeight, tc.targetStrategy);

            brain.SetFlag("heavy", false);
            near.transform.position = new Vector3(-3, 0, 5);       // out of far's line of sight again
            nearHealth.health = 75f;
            farHealth.health = 80f;
            // Health values are compared directly: Near at 75 is more injured than Far at 80, and
            // the least-injured strategy then turns to Far.
            tc.targetStrategy = TargetStrategy.TargetMostInjured;
            EngineLoop.Run(1f);
            Assert.Same(near, tc.currentTarget);
            tc.targetStrategy = TargetStrategy.TargetLeastInjured;
            EngineLoop.Run(0.5f);
            Assert.Same(far, tc.currentTarget);
        }

        [Fact]
        public void TargetIsReleasedOutOfRangeOnlyWhenAsked()
        {
            EngineLoop.Reset();
            var tc = Shooter();
            // The target is held even after it can no longer be seen; the 4.5 s run below is
            // longer than Shooter's 4 s memoryResetTime.
            tc.releaseTargetWhenOutOfRange = false;
            var enemy = Actor("Enemy", "Blue", new Vector3(0, 0, 5));
            tc.gameObject.SetActive(true);
            EngineLoop.Run(2.6f);
            Assert.Same(enemy, tc.currentTarget);

            enemy.transform.position = new Vector3(0, 0, 1.5f);  // the held target's point and distance follow it
            EngineLoop.Run(0.5f);
            Assert.Equal(new Vector3(0, 0, 1.5f), tc.currentTargetPoint);
            Assert.Equal(1.5f, tc.distanceToTarget, 3);
            Assert.True(tc.canMeleeAttack);

            enemy.transform.position = new Vector3(0, 0, 200);
            EngineLoop.Run(4.5f);                                  // out of sight and forgotten
            Assert.Same(enemy, tc.currentTarget);                  // kept

            tc.releaseTargetWhenOutOfRange = true;
            // Once release is allowed the target is dropped on the next update and the attack
            // flags go false with it.
            EngineLoop.Run(0.5f);
            Assert.Null(tc.currentTarget);
            Assert.False(tc.canRangedAttack);
        }

        [Fact]
        public void IdentityCharInfoAndClassAreReadByTargeting()
        {
            EngineLoop.Reset();
            var id = Actor("Scout", "Blue", new Vector3(0, 0, 8)).GetComponent<Identity>();
            id.charClass = "Medic";
            id.characterInfo = new[] { new Identity.CharacterInfo("rank") };
            // Only fields listed in characterInfo can be set; "rank" exists, so its value is
            // stored and returned.
            id.SetCharInfo("rank", "captain");
            Assert.Equal("captain", id.GetCharInfo("rank"));
            id.SetCharInfo("age", "40");                           // unknown field: warned, not added
            Assert.Equal("", id.GetCharInfo("age"));
            Assert.Contains(Debug.logLines, l => l.Contains("Requested Field name not found"));

            var tc = Shooter();
            // Grunt, about 4.24 m away, is closer than Scout at 8 m, so TargetClass must pick by
            // charClass rather than by distance.
            Actor("Grunt", "Blue", new Vector3(3, 0, 3)).GetComponent<Identity>().charClass = "Assault";
            tc.targetStrategy = TargetStrategy.TargetClass;
            tc.targetThisClass = "Medic";
            tc.gameObject.SetActive(true);
            EngineLoop.Run(2.6f);
            Assert.Same(id.gameObject, tc.currentTarget);
        }

        [Fact]
        public void CallBackupSignalsAlliesInRangeWhenOutnumbered()
        {
            EngineLoop.Reset();
            // The caller stands at (0,0,1), the point the friend is later sent to.
            var caller = Seer("Caller", "Red", new Vector3(0, 0, 1), new[] { "Blue" }, new[] { "Red" });
            var backup = caller.gameObject.AddComponent<CallBackupController>();
            backup.testBelowHealth = false;
            backup.testFlagActive = false;
            backup.testFlagNotActive = false;
            backup.ratio = 2f;                                     // 3 enemies / (self + Friend, listed once with its Brain's collider)
            backup.distanceToTest = 10f;
            backup.processInterval = 0.5f;
            Actor("E1", "Blue", new Vector3(0, 0, 5));
            Actor("E2", "Blue", new Vector3(1, 0, 6));
            Actor("E3", "Blue", new Vector3(-1, 0, 6));
            // Friend is about 4.12 m from the caller, within distanceToTest (10 m); Distant, about
            // 30 m off, is outside it.
            var friendGo = Actor("Friend", "Red", new Vector3(4, 0, 0));
            var friend = friendGo.AddComponent<AISignalReceiver>();
            var friendMove = friendGo.AddComponent<MovementController>();
            friendGo.AddComponent<TargetController>().useCustomTargetCode = true;
            // The rescue action fires on a received "HELP" signal and moves the agent toward the
            // signal's destination.
            var rescue = new AIActions { Name = "Rescue" };
            rescue.signalConditions.checkSignalReceiver = true;
            rescue.signalConditions.thisSignal = "HELP";
            rescue.moveToActions.doMoveToSignal = true;
            var friendBrain = friendGo.AddComponent<Brain>();
            friendBrain.aiActions = new List<AIActions> { rescue };
            friendBrain.flags = new Flags[0];
            friendBrain.updateInterval = 0.5f;
            var distant = Actor("Distant", "Red", new Vector3(30, 0, 0)).AddComponent<AISignalReceiver>();
            caller.gameObject.SetActive(true);

            EngineLoop.Run(2f);
            Assert.True(friend.messageReceived);
            Assert.Equal("HELP", friend.ReadMessage());
            // The destination sent with the signal is the caller's own position.
            Assert.Equal(new Vector3(0, 0, 1), friend.ReadDestination());
            Assert.False(distant.messageReceived);
            EngineLoop.Run(0.6f);                                  // the friend's Brain ticks: signal received, move there
            Assert.Equal(new Vector3(0, 0, 1), friendMove.finalNavDest);
        }

        [Fact]
        public void CallBackupStaysQuietWhenNotOutnumbered()
        {
            EngineLoop.Reset();
            var caller = Seer("Caller", "Red", Vector3.zero, new[] { "Blue" }, new[] { "Red" });
            var backup = caller.gameObject.AddComponent<CallBackupController>();
            backup.testBelowHealth = false;
            backup.testFlagActive = false;
            backup.testFlagNotActive = false;
            backup.ratio = 2f;
            // One enemy against the caller and Friend, compared with three in the test above, is
            // expected not to trigger a call within 3.2 s.
            Actor("E1", "Blue", new Vector3(0, 0, 5));
            var friend = Actor("Friend", "Red", new Vector3(4, 0, 0)).AddComponent<AISignalReceiver>();
            caller.gameObject.SetActive(true);
            EngineLoop.Run(3.2f);
            Assert.False(friend.messageReceived);
        }

        // A caller without a module it needs (Health for the health test; Awareness, whose allies it signals) switches off
        // with a warning, and nothing runs later.
        [Fact]
        public void CallBackupWithoutANeededModuleSwitchesOffQuietly()
        {
            EngineLoop.Reset();
            var noHealth = Seer("NoHealth", "Red", Vector3.zero, new[] { "Blue" }, new[] { "Red" }).gameObject;
            var noEyes = Actor("NoEyes", "Red", new Vector3(5, 0, 0));
            noEyes.SetActive(false);
            noEyes.AddComponent<Health>();
            var callers = new List<CallBackupController>();
            foreach (var go in new[] { noHealth, noEyes })
            {
                var backup = go.AddComponent<CallBackupController>();
                // Only NoHealth tests being outnumbered; NoEyes has Health but no Awareness, so it
                // has no allies to signal.
                backup.testOutnumbered = go == noHealth;
                backup.healthPercentage = 100f;                    // full health calls too
                backup.testFlagActive = false;
                backup.testFlagNotActive = false;
                backup.processInterval = 0.5f;
                callers.Add(backup);
                go.SetActive(true);
            }
            EngineLoop.Run(1.2f);
            Assert.All(callers, c => Assert.False(c.enabled));
            // The modules must switch off through warnings rather than by throwing later inside
            // their updates.
            Assert.DoesNotContain(Debug.logLines, l => l.Contains("Exception"));
        }

        [Fact]
        public void AgentInteractDetectsAheadAndAroundBySettingLastHitObject()
        {
            EngineLoop.Reset();
            var lookerGo = new GameObject("Looker");
            lookerGo.SetActive(false);
            var looker = lookerGo.AddComponent<AgentInteract>();
            looker.customFunctionRules = new AgentInteract.CustomFunctionRule[0];
            // The looker faces +z from the origin, so the door's 1 m box at (0,0,2) lies straight
            // ahead of it.
            looker.updateInt = 0.2f;
            looker.sendMessageObject = "OnInteract";
            var door = new GameObject("Door");
            door.transform.position = new Vector3(0, 0, 2);
            door.AddComponent<BoxCollider>();
            var doorLog = door.AddComponent<MessageLog>();

            var picker = new GameObject("Picker");
            // The picker sits 50 m away on x, so the door and looker are far out of its 2 m
            // radius.
            picker.transform.position = new Vector3(50, 0, 0);
            picker.SetActive(false);
            var selfLog = picker.AddComponent<MessageLog>();
            var radial = picker.AddComponent<AgentInteract>();
            radial.interactMode = AgentInteract.AgentInteractMode.RadialDetect;
            radial.interactDist = 2f;
            // For objects tagged "Pickup", Collect is sent to the object found and Touched to the
            // picker itself, with the found object's Transform as the argument.
            radial.customFunctionRules = new[] { new AgentInteract.CustomFunctionRule { tag = "Pickup", functionOnObject = "Collect", functionOnSelf = "Touched" } };
            var rock = new GameObject("Rock");
            rock.transform.position = new Vector3(51, 0, 0);
            // The rock, 1 m away, is closer than the coin (about 1.58 m), but it carries no tag
            // and has no matching rule.
            rock.AddComponent<SphereCollider>();
            var coin = new GameObject("Coin") { tag = "Pickup" };
            coin.transform.position = new Vector3(51.5f, 0, 0.5f);
            coin.AddComponent<SphereCollider>();
            var coinLog = coin.AddComponent<MessageLog>();
            lookerGo.SetActive(true);
            picker.SetActive(true);

            // One 0.3 s run covers one 0.2 s updateInt, so each handler is expected to have been
            // called exactly once.
            EngineLoop.Run(0.3f);
            Assert.Same(door.transform, looker.lastHitObject);
            Assert.Equal(1, doorLog.interacted);
            Assert.Same(coin.transform, radial.lastHitObject);
            Assert.Equal(1, coinLog.collected);
            Assert.Same(coin.transform, selfLog.lastObject);
        }
    }
}
