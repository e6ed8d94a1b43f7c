/*
 * Builds a scene of three parts: a bullet prefab handed out by an ObjectPool whose AmountToPool is
 * 10, an enemy of faction Blue with Health placed 40 m along +z, and an agent of faction Red. The
 * agent carries awareness, targeting, movement, a ranged attack and a Brain whose single action
 * chases a target in sight. Main then advances EngineLoop in 0.02 s steps until 2000 steps pass or
 * the enemy's Health stops reporting it alive. After each step it prints the first sighting, the
 * first targeting, the first movement, each newly active bullet and each change in the enemy's
 * health.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

namespace AIDesigner.Example
{
    // The start: builds one small scene from the real components, the way a game developer sets them up
    // in the editor, then runs the engine stand-in's loop for a set simulated time and prints what happens.
    public static class Program
    {
        // The game's own projectile script on the bullet prefab: flies straight ahead.
        public class BulletMover : MonoBehaviour
        {
            public float speed = 40f;
            /// <summary>
            /// Translates along the bullet's own forward axis, so it keeps the facing it was
            /// spawned with. At 40 and a 0.02 s step that is 0.8 m per frame, provided
            /// Time.deltaTime matches the step.
            /// </summary>
            void Update() { transform.Translate(0f, 0f, speed * Time.deltaTime, Space.Self); }
        }

        public static void Main()
        {
            EngineLoop.Reset();

            // the bullet prefab and the pool that hands it out
            var bullet = EngineLoop.Prefab("Bullet");
            bullet.AddComponent<SphereCollider>().isTrigger = true;
            bullet.AddComponent<DamageOnImpact>().damage = 25f;
            bullet.AddComponent<BulletMover>();
            var pool = new GameObject("Object Pool").AddComponent<ObjectPool>();
            var bullets = new ObjectPool.ObjectsToPool("bullets");
            bullets.PoolObject = bullet;
            bullets.AmountToPool = 10;
            pool.objectsToPool = new[] { bullets };

            // the enemy: a hostile faction with health
            var enemy = new GameObject("Enemy");
            enemy.transform.position = new Vector3(0f, 0f, 40f);
            enemy.AddComponent<CapsuleCollider>();
            enemy.AddComponent<Identity>().faction = "Blue";
            var enemyHealth = enemy.AddComponent<Health>();

            // the agent: sees the enemy, targets it, chases it and shoots it
            var agent = new GameObject("Agent");
            agent.AddComponent<CapsuleCollider>();
            agent.AddComponent<PerformanceCache>();
            agent.AddComponent<Identity>().faction = "Red";
            agent.AddComponent<Health>();
            var aware = agent.AddComponent<Awareness>();
            aware.enemyFactions = new[] { "Blue" };
            aware.friendlyFactions = new[] { "Red" };
            var eyes = new GameObject("Eyes");
            eyes.transform.SetParent(agent.transform);
            eyes.transform.localPosition = new Vector3(0f, 1.6f, 0f);
            aware.scannerPosition = eyes.transform;
            var target = agent.AddComponent<TargetController>();
            target.enableRangedCombat = true;
            var move = agent.AddComponent<MovementController>();
            move.motorType = MotorType.ForwardOnly;
            var gun = agent.AddComponent<RangedAttackBasic>();
            var muzzle = new GameObject("Muzzle");
            muzzle.transform.SetParent(agent.transform);
            // The muzzle sits 1 m up and 1 m ahead in the agent's local space. With an unrotated
            // agent at the origin, a bullet starts 39 m short of the enemy's z of 40, about 49
            // frames of flight at 0.8 m per frame.
            muzzle.transform.localPosition = new Vector3(0f, 1f, 1f);
            gun.shootPosition = muzzle.transform;
            gun.bulletToFire = bullet;
            gun.aimCheat = true;
            var chase = new AIActions { Name = "Chase" };
            chase.targetingConditions.TargetInSight = true;
            chase.engagementActions.doChaseTarget = true;
            var brain = agent.AddComponent<Brain>();
            brain.aiActions = new List<AIActions> { chase };

            // Each flag turns true on its first matching frame, so each of these messages prints
            // only once.
            bool sighted = false, targeted = false, moving = false, dead = false;
            int shots = 0;
            // Holds the bullets last seen active. Add returns true only on the first frame a
            // bullet is active, which counts one shot. Removing a bullet once it is inactive lets
            // a reused pooled copy count as a new shot.
            var flying = new HashSet<GameObject>();
            float health = enemyHealth.GetHealth();
            Vector3 start = agent.transform.position;
            // 2000 frames of 0.02 s each give 40 s of simulated time before the run stops with the
            // enemy still alive.
            for (int frame = 0; frame < 2000 && !dead; frame++)
            {
                EngineLoop.Step(0.02f);
                string at = "t=" + Time.time.ToString("0.00") + "s ";
                if (!sighted && aware.enemyList.Contains(enemy)) { sighted = true; Console.WriteLine(at + "sighted: " + enemy.name); }
                if (!targeted && target.currentTarget == enemy) { targeted = true; Console.WriteLine(at + "targeted: " + enemy.name + " at " + target.distanceToTarget.ToString("0.0") + " m"); }
                if (!moving && Vector3.Distance(start, agent.transform.position) > 0.5f) { moving = true; Console.WriteLine(at + "moving towards " + move.finalNavDest); }
                foreach (var b in pool.objectsToPool[0].SpawnedObjects)
                    if (b.activeSelf && flying.Add(b)) Console.WriteLine(at + "shot " + ++shots);
                    else if (!b.activeSelf) flying.Remove(b);
                // health keeps the last printed value, so only frames where the enemy's health
                // differs from it print.
                if (enemyHealth.GetHealth() != health) { health = enemyHealth.GetHealth(); Console.WriteLine(at + "enemy health: " + health); }
                if (!enemyHealth.alive) { dead = true; Console.WriteLine(at + "enemy died"); }
            }
            Console.WriteLine(dead ? "the agent won" : "time is up; the enemy lives with " + health);
        }
    }
}
