/*
 * Checks the effect and animation helpers of AIDesigner in the EngineLoop simulation:
 * EffectsBuilder groups, RagdollAnimator, FootstepManager driven by MovementController,
 * ProceduralAnimator, StanceManager and CustomEvent. Each test resets EngineLoop, builds its
 * objects and takes a Step so start-up runs. It then calls public methods and runs simulated time,
 * asserting on component state, Animator parameters, audio play counts, rigidbody velocities and
 * objects found by name. NewGround gives a floor whose top face is at y = 0, and NewWalker builds
 * a walker whose motion state the test sets by hand.
 */
using UnityEngine;
using UnityEngine.Events;
using Xunit;

namespace AIDesigner.Tests
{
    /// <summary>
    /// Counts Open messages, so a SendMessage from CustomEvent can be checked apart from its
    /// UnityEvent listener.
    /// </summary>
    public class DoorProbe : MonoBehaviour
    {
        public int opened;
        public void Open() { opened++; }
    }

    public class EffectsTests
    {
        static GameObject NewGround()
        {
            // Centre at y = -0.5 with height 1 puts the top face of the 100 by 100 box at y = 0.
            var ground = new GameObject("Ground");
            ground.transform.position = new Vector3(0f, -0.5f, 0f);
            ground.AddComponent<BoxCollider>().size = new Vector3(100f, 1f, 100f);
            return ground;
        }

        // Job 1: Play(name) plays sound, spawns, drives the Animator, drops attached objects, changes faction,
        // and the chained effect dodges after its delay; an unknown name is logged.
        [Fact]
        public void EffectsBuilder_Play_RunsTheNamedGroup()
        {
            EngineLoop.Reset();
            NewGround();
            // The agent carries the Animator, Rigidbody and Identity that the parts of a group act
            // on; no AudioSource is added here, yet one is read after Play.
            var agent = new GameObject("Agent");
            var anim = agent.AddComponent<Animator>();
            var rb = agent.AddComponent<Rigidbody>();
            var id = agent.AddComponent<Identity>();
            var ebx = agent.AddComponent<EffectsBuilder>();
            var hat = new GameObject("Hat");
            hat.transform.SetParent(agent.transform);
            var clip = new AudioClip();
            // "Hit" chains into "Jump", whose dodge waits 0.5 s before pushing up.
            ebx.effects = new[]
            {
                new Effects
                {
                    name = "Hit",
                    playSound = new PlaySound(0) { Enable = true, SoundClips = new[] { clip } },
                    spawnObjects = new SpawnObjects(0) { Enable = true, SpawnTheseObjects = new[] { EngineLoop.Prefab("Spark") } },
                    mechanimAnimator = new MechanimAnimator(0) { Enable = true, PlayAnimationState = true, AnimStateNames = new[] { "Hurt" },
                        SetAnimationBool = true, AnimBoolName = "Stunned", SetAnimationInt = true, AnimIntName = "Hits", AnimIntValue = 2 },
                    dropAttachedObjectsEbx = new DropAttachedObjectsEBX(0) { enable = true, dropTheseObjects = new[] { hat }, autoAddRigidbody = true },
                    factions = new Factions(0) { changeFaction = true, newFaction = "Rebels" },
                    effectChaining = new EffectChaining(0) { enable = true, effectNames = new[] { "Jump" } },
                },
                new Effects { name = "Jump", dodgeEffect = new DodgeEffect(0) { enable = true, delayDodge = true, delayTime = 0.5f, upForce = 100f } },
            };
            EngineLoop.Step(0.02f);

            // Every part of "Hit" takes effect within the Play call itself; only the chained,
            // delayed dodge is left pending.
            ebx.Play("Hit");
            var source = agent.GetComponent<AudioSource>();
            Assert.Same(clip, source.clip);
            Assert.True(source.isPlaying);
            Assert.NotNull(GameObject.Find("Spark(Clone)"));
            Assert.Equal("Hurt", anim.crossFadeState);
            Assert.True(anim.GetBool("Stunned"));
            Assert.Equal(2, anim.GetInteger("Hits"));
            Assert.Null(hat.transform.parent);
            Assert.NotNull(hat.GetComponent<Rigidbody>());
            Assert.Equal("Rebels", id.faction);
            // Vertical velocity is still 0 because the chained dodge has not fired yet.
            Assert.Equal(0f, rb.velocity.y);

            // 0.6 s passes the 0.5 s dodge delay.
            EngineLoop.Run(0.6f);
            Assert.True(rb.velocity.y > 0f, "chained dodge pushed up after its delay");

            // An unknown name produces a log line and nothing else is asserted.
            ebx.Play("Nope");
            Assert.Contains(Debug.logLines, l => l.Contains("Requested Effect 'Nope' does not exist"));
        }

        // Job 1: a delayed dodge pushes with its own effect's forces, though a chained effect dodged in the meantime.
        [Fact]
        public void EffectsBuilder_DelayedDodge_KeepsItsOwnEffect()
        {
            EngineLoop.Reset();
            var agent = new GameObject("Agent");
            var rb = agent.AddComponent<Rigidbody>();
            // Gravity is off, so any vertical velocity comes from the dodge alone.
            rb.useGravity = false;
            var ebx = agent.AddComponent<EffectsBuilder>();
            ebx.effects = new[]
            {
                new Effects { name = "Jump", dodgeEffect = new DodgeEffect(0) { enable = true, delayDodge = true, delayTime = 0.5f, upForce = 100f },
                    effectChaining = new EffectChaining(0) { enable = true, effectNames = new[] { "Lunge" } } },
                new Effects { name = "Lunge", dodgeEffect = new DodgeEffect(0) { enable = true, forwardForce = 100f } },
            };
            EngineLoop.Step(0.02f);

            // Jump's delayed upward dodge is now pending while the chained Lunge dodges forward at
            // once; lunge records that forward speed.
            ebx.Play("Jump");
            float lunge = rb.velocity.z;
            EngineLoop.Run(0.6f);
            Assert.True(rb.velocity.y > 0f, "the delayed dodge pushed up");
            // z is unchanged after the delayed dodge, so it pushed with Jump's zero forward force,
            // not Lunge's 100.
            Assert.Equal(lunge, rb.velocity.z);
        }

        // Job 1, other parts of a group: pooled spawn, ragdoll, disable the agent, destroy after the timer.
        [Fact]
        public void EffectsBuilder_Play_PoolRagdollDisableDestroy()
        {
            EngineLoop.Reset();
            var prefab = EngineLoop.Prefab("Shell");
            var pool = new GameObject("Pool").AddComponent<ObjectPool>();
            // The pool holds three shells for the spawn part to draw from.
            pool.objectsToPool = new[] { new ObjectPool.ObjectsToPool("shells") { PoolObject = prefab, AmountToPool = 3 } };
            var agent = new GameObject("Agent");
            agent.AddComponent<Animator>();
            agent.AddComponent<CapsuleCollider>();
            var brain = agent.AddComponent<Brain>();
            var rag = agent.AddComponent<RagdollAnimator>();
            var ebx = agent.AddComponent<EffectsBuilder>();
            var spot = new GameObject("Spot");
            spot.transform.position = new Vector3(4f, 0f, 0f);
            ebx.effects = new[]
            {
                new Effects
                {
                    name = "Die",
                    spawnObjects = new SpawnObjects(0) { Enable = true, SpawnTheseObjects = new[] { prefab }, UseObjectPool = true, SpawnPosition = spot.transform },
                    ragdoll = new Ragdoll(0) { enableRagdoll = true },
                    disableAgent = new DisableAgent(0) { disableAgentComponents = true },
                    destroyGameObject = new DestroyGameObject(0) { enable = true, useTimer = true, timer = 1f },
                },
            };
            EngineLoop.Step(0.02f);

            ebx.Play("Die");
            // The spawned shell is one of the pool's own objects, active and placed at the spot 4
            // m along x, within 1e-4.
            Assert.Contains(pool.objectsToPool[0].SpawnedObjects, s => s.activeSelf && (s.transform.position - spot.transform.position).magnitude < 1e-4f);
            Assert.False(agent.GetComponent<Animator>().enabled);
            // Disabling the agent pauses its Brain.
            Assert.True(brain.pause);
            // The 1 s destroy timer has not run out after 0.5 s, but has after 1.1 s in total.
            EngineLoop.Run(0.5f);
            Assert.NotNull(GameObject.Find("Agent"));
            EngineLoop.Run(0.6f);
            Assert.Null(GameObject.Find("Agent"));
        }

        // Job 2: Activate / Deactivate switch bodies, colliders and Animator; autoDeactivate restores after restoreTime.
        // At start a body with onDeactivateRestorePosition stays where it was placed.
        [Fact]
        public void RagdollAnimator_ActivateThenRestoreAfterTime()
        {
            EngineLoop.Reset();
            NewGround();
            var body = new GameObject("Body");
            var anim = body.AddComponent<Animator>();
            var mainCollider = body.AddComponent<CapsuleCollider>();
            body.AddComponent<Rigidbody>();
            // The Spine child with its own Rigidbody and BoxCollider is the ragdoll part; the
            // body's Animator, capsule and Rigidbody are the animated set.
            var bone = new GameObject("Spine");
            bone.transform.SetParent(body.transform);
            var boneBody = bone.AddComponent<Rigidbody>();
            var boneCollider = bone.AddComponent<BoxCollider>();
            var rag = body.AddComponent<RagdollAnimator>();
            rag.autoDeactivate = true;
            rag.restoreTime = 1f;
            rag.onDeactivateRestorePosition = true;
            // The placed object has no bones; it shows that start-up does not move a body that has
            // onDeactivateRestorePosition.
            var placed = new GameObject("Placed");
            placed.transform.position = new Vector3(-2f, 0f, 8f);
            placed.AddComponent<Animator>();
            placed.AddComponent<CapsuleCollider>();
            placed.AddComponent<RagdollAnimator>().onDeactivateRestorePosition = true;
            EngineLoop.Step(0.02f);
            // At start the ragdoll parts are kinematic with colliders off, while the Animator and
            // main collider stay on.
            Assert.True(boneBody.isKinematic);
            Assert.False(boneCollider.enabled);
            Assert.True(anim.enabled && mainCollider.enabled);
            Assert.Equal(new Vector3(-2f, 0f, 8f), placed.transform.position);

            // Activate swaps the two sets: bone physics on, Animator and main collider off.
            rag.Activate();
            Assert.False(boneBody.isKinematic);
            Assert.True(boneCollider.enabled);
            Assert.False(anim.enabled || mainCollider.enabled);

            // The body is moved to y = -3 while ragdolled; after the restore it is back at the
            // origin, where it stood when activated.
            body.transform.position = new Vector3(0f, -3f, 0f);
            // 1.1 s passes restoreTime 1, so autoDeactivate switches the sets back.
            EngineLoop.Run(1.1f);
            Assert.True(boneBody.isKinematic);
            Assert.False(boneCollider.enabled);
            Assert.True(anim.enabled && mainCollider.enabled);
            Assert.Equal(Vector3.zero, body.transform.position);
        }

        static (MovementController move, FootstepManager steps, AudioClip left, AudioClip right) NewWalker()
        {
            NewGround();
            var agent = new GameObject("Walker");
            var move = agent.AddComponent<MovementController>();
            var steps = agent.AddComponent<FootstepManager>();
            AudioClip left = new AudioClip(), right = new AudioClip();
            // Two default clips, played in turn.
            steps.defaultFootstepClips = new[] { left, right };
            // Speeds 0 to 3 step every 0.25 s, speeds 3 to 10 every 0.1 s.
            steps.playSpeedRules = new[]
            {
                new FootstepManager.PlaySpeedRules(0) { minSpeed = 0f, maxSpeed = 3f, footStepInterval = 0.25f },
                new FootstepManager.PlaySpeedRules(0) { minSpeed = 3f, maxSpeed = 10f, footStepInterval = 0.1f },
            };
            // The Step lets MovementController and FootstepManager start before the controller is
            // switched off.
            EngineLoop.Step(0.02f);
            move.enabled = false; // the test holds the motion state
            return (move, steps, left, right);
        }

        // Job 3: while moving on the ground, steps play at the interval of the speed rule, in sequence.
        [Fact]
        public void FootstepManager_StepsAtRuleInterval_InSequence()
        {
            EngineLoop.Reset();
            var (move, steps, left, right) = NewWalker();
            var source = steps.GetComponent<AudioSource>();
            move.isMoving = true;
            move.speed = 2f;
            // Speed 2 falls under the first rule: 1.3 s / 0.25 s ≈ 5 intervals, giving 4 or 5
            // plays depending on when the first step lands.
            EngineLoop.Run(1.3f);
            Assert.InRange(source.playCount, 4, 5);
            // Clips alternate starting with left, so an odd count ends on left and an even one on
            // right.
            Assert.Same(source.playCount % 2 == 1 ? left : right, source.clip);

            move.speed = 5f;
            int before = source.playCount;
            EngineLoop.Run(1f);
            // Speed 5 falls under the second rule: 1 s / 0.1 s = 10 intervals, with a margin of 8
            // to 11.
            Assert.InRange(source.playCount - before, 8, 11);

            move.isMoving = false;
            // A short settle lets any pending step finish before the silent second is measured.
            EngineLoop.Run(0.2f);
            before = source.playCount;
            EngineLoop.Run(1f);
            Assert.Equal(before, source.playCount);
        }

        // Job 3: PlayFootstep plays once when idle; custom play keeps its own interval until StopCustomPlay.
        [Fact]
        public void FootstepManager_PlayFootstep_AndCustomPlay()
        {
            EngineLoop.Reset();
            var (move, steps, left, right) = NewWalker();
            var source = steps.GetComponent<AudioSource>();
            // Called while idle, PlayFootstep plays a single step and starts no chain.
            steps.PlayFootstep();
            EngineLoop.Run(1f);
            Assert.Equal(1, source.playCount);

            move.isMoving = true;
            move.speed = 2f;
            // A 0.05 s custom interval gives about 20 steps a second, far more than the 4 of the
            // speed rule.
            steps.SetCustomInterval(0.05f);
            steps.StartCustomPlay();
            EngineLoop.Run(1f);
            Assert.True(source.playCount >= 15, $"custom interval plays faster than the rule ({source.playCount})");

            move.isMoving = false;
            // Not moving and with custom play stopped, no further steps play.
            steps.StopCustomPlay();
            int before = source.playCount;
            EngineLoop.Run(1f);
            Assert.Equal(before, source.playCount);
        }

        // Job 3: PlayFootstep from animation events, or StartCustomPlay, while walking keep one footstep chain.
        [Fact]
        public void FootstepManager_ExtraStartsWhileWalking_KeepOneChain()
        {
            EngineLoop.Reset();
            var (move, steps, left, right) = NewWalker();
            var source = steps.GetComponent<AudioSource>();
            move.isMoving = true;
            move.speed = 2f;
            EngineLoop.Run(0.1f);
            // Two extra PlayFootstep calls mid-walk; a second chain would roughly double the 4
            // steps a second, and the range of 3 to 4 rules that out.
            steps.PlayFootstep();
            steps.PlayFootstep();
            int before = source.playCount;
            EngineLoop.Run(1f);
            Assert.InRange(source.playCount - before, 3, 4);

            // Custom play is started while walking and movement then stops; exactly one more step
            // follows in the next second.
            steps.StartCustomPlay();
            move.isMoving = false;
            before = source.playCount;
            EngineLoop.Run(1f);
            Assert.Equal(before + 1, source.playCount);
        }

        // Job 4: the spine bends toward the target set by SetNewTarget; after ReleaseTarget it no longer follows it.
        [Fact]
        public void ProceduralAnimator_BendsSpineTowardTarget()
        {
            EngineLoop.Reset();
            var agent = new GameObject("Agent");
            agent.AddComponent<PerformanceCache>();
            var spine = new GameObject("Spine");
            spine.transform.SetParent(agent.transform);
            var pa = agent.AddComponent<ProceduralAnimator>();
            pa.bones.spine = spine.transform;
            pa.autoPlayRandom = false;
            // The enemy sits at (2, 5, 10) from an agent at the origin; after 3 s the expected
            // bends are curY 10 and curX 4.
            var enemy = new GameObject("Enemy");
            enemy.transform.position = new Vector3(2f, 5f, 10f);
            EngineLoop.Step(0.02f);

            pa.SetNewTarget(enemy.transform);
            EngineLoop.Run(3f);
            Assert.Equal(10f, pa.curY, 3);
            Assert.Equal(4f, pa.curX, 3);
            // Resetting the local rotation stands for the animator's pose of the frame, so the
            // next Step's bend is read alone: curX shows up as the y angle and curY as the z
            // angle.
            spine.transform.localRotation = Quaternion.identity; // the animation pose of the frame
            EngineLoop.Step(0.02f);
            Vector3 e = spine.transform.localEulerAngles;
            Assert.Equal(4f, e.y, 2);
            Assert.Equal(10f, e.z, 2);

            // After ReleaseTarget, moving the enemy far away leaves curY at 10.
            pa.ReleaseTarget();
            enemy.transform.position = new Vector3(0f, 100f, 0f);
            EngineLoop.Run(1f);
            Assert.Equal(10f, pa.curY, 3);
        }

        // Job 4: with no target, random idle looks bend within the limits; they resume once a target is released.
        [Fact]
        public void ProceduralAnimator_RandomIdleLooks()
        {
            EngineLoop.Reset();
            var agent = new GameObject("Agent");
            agent.AddComponent<PerformanceCache>();
            var spine = new GameObject("Spine");
            spine.transform.SetParent(agent.transform);
            var pa = agent.AddComponent<ProceduralAnimator>();
            pa.bones.spine = spine.transform;
            // With autoPlayRandom left at its default, 1.3 s is enough for an idle look, bounded
            // by ±yLim and ±xLim.
            EngineLoop.Run(1.3f);
            Assert.True(pa.diffY != 0f || pa.diffX != 0f);
            Assert.InRange(pa.diffY, -pa.yLim, pa.yLim);
            Assert.InRange(pa.diffX, -pa.xLim, pa.xLim);

            var enemy = new GameObject("Enemy");
            enemy.transform.position = new Vector3(2f, 5f, 10f);
            pa.SetNewTarget(enemy.transform);
            // diffY 10 and diffX 4 are the aimed values that the idle looks must differ from once
            // they resume.
            EngineLoop.Run(1.3f); // aims: diffY 10, diffX 4; the idle looks stop
            pa.ReleaseTarget();
            EngineLoop.Run(1.3f);
            Assert.True(pa.diffY != 10f && pa.diffX != 4f);
            Assert.InRange(pa.diffY, -pa.yLim, pa.yLim);
        }

        // Job 5: the initial stance at start and ActivateStance set the Animator bool, the capsule and the move speed.
        [Fact]
        public void StanceManager_InitialAndActivatedStance()
        {
            EngineLoop.Reset();
            var agent = new GameObject("Agent");
            agent.SetActive(false);                         // set up as in the editor, then switched on
            var anim = agent.AddComponent<Animator>();
            var capsule = agent.AddComponent<CapsuleCollider>();
            var move = agent.AddComponent<MovementController>();
            move.topSpeed = 4f;
            var stances = agent.AddComponent<StanceManager>();
            // Stand and Walk share the "Standing" bool; Walk changes no collider settings, only
            // reverts the speed.
            stances.stances = new[]
            {
                new Stance(0) { name = "Stand", animBoolName = "Standing", changeColliderSettings = true, colliderHeight = 1.8f, colliderRadius = 0.5f, colliderCenter = new Vector3(0f, 0.9f, 0f), revertMoveSpeed = true },
                new Stance(0) { name = "Crouch", animBoolName = "Crouching", changeColliderSettings = true, colliderHeight = 1f, colliderRadius = 0.4f, colliderCenter = new Vector3(0f, 0.5f, 0f), changeSpeed = true, newMaxSpeed = 1.5f },
                new Stance(0) { name = "Walk", animBoolName = "Standing", revertMoveSpeed = true },
            };
            stances.setInitial = true;
            stances.initialStanceName = "Stand";
            agent.SetActive(true);
            // The initial stance is applied once the agent is enabled.
            EngineLoop.Run(0.2f);
            Assert.True(anim.GetBool("Standing"));
            Assert.Equal(1.8f, capsule.height);
            Assert.Equal(4f, move.topSpeed);                // the inspector speed, kept by the initial stance's revert
            float walk = move.topSpeed;

            // Crouch sets its own bool, clears the previous stance's bool, reshapes the capsule
            // and lowers the top speed to 1.5.
            stances.ActivateStance("Crouch");
            Assert.True(anim.GetBool("Crouching"));
            Assert.False(anim.GetBool("Standing"));
            Assert.Equal(1f, capsule.height);
            Assert.Equal(0.4f, capsule.radius);
            Assert.Equal(new Vector3(0f, 0.5f, 0f), capsule.center);
            Assert.Equal(1.5f, move.topSpeed);

            stances.ActivateStance("Walk");
            Assert.False(anim.GetBool("Crouching"));
            Assert.True(anim.GetBool("Standing"));
            // Walk's revert brings back the inspector speed of 4, not the crouch speed.
            Assert.Equal(walk, move.topSpeed);

            // An initial stance that changes the speed: the inspector speed stays the one to revert to.
            var crouched = new GameObject("Crouched");
            crouched.SetActive(false);
            crouched.AddComponent<Animator>();
            var crouchedMove = crouched.AddComponent<MovementController>();
            crouchedMove.topSpeed = 4f;
            var crouchedStances = crouched.AddComponent<StanceManager>();
            // Shares the same stance array; this agent has no CapsuleCollider, so the collider
            // settings of Crouch find no capsule to change.
            crouchedStances.stances = stances.stances;
            crouchedStances.setInitial = true;
            crouchedStances.initialStanceName = "Crouch";
            crouched.SetActive(true);
            EngineLoop.Run(0.2f);
            // The initial Crouch lowers the speed to 1.5, yet Walk later reverts to the
            // inspector's 4.
            Assert.Equal(1.5f, crouchedMove.topSpeed);
            crouchedStances.ActivateStance("Walk");
            Assert.Equal(4f, crouchedMove.topSpeed);
        }

        // Job 7: ExecuteEvents / ExecuteEventsOnObject send functionName and invoke the UnityEvent.
        [Fact]
        public void CustomEvent_SendsFunctionAndInvokesEvent()
        {
            EngineLoop.Reset();
            var door = new GameObject("Door").AddComponent<DoorProbe>();
            var gate = new GameObject("Gate").AddComponent<DoorProbe>();
            int invoked = 0;
            // The event sends "Open" to its target and also invokes the UnityEvent, whose listener
            // counts calls.
            var ev = new CustomEvent { target = door.gameObject, functionName = "Open", customEvent = new UnityEvent() };
            ev.customEvent.AddListener(() => invoked++);

            ev.ExecuteEvents();
            Assert.Equal(1, door.opened);
            Assert.Equal(1, invoked);

            // ExecuteEventsOnObject sends to the given object and also stores it as the new
            // target.
            ev.ExecuteEventsOnObject(gate.gameObject);
            Assert.Equal(1, gate.opened);
            Assert.Same(gate.gameObject, ev.target);
            Assert.Equal(2, invoked);

            // With an empty functionName no message reaches the gate, but the UnityEvent still
            // fires.
            ev.functionName = "";
            ev.ExecuteEvents();
            Assert.Equal(1, gate.opened);
            Assert.Equal(3, invoked);
        }
    }
}
