/*
 * Checks the damage side of the AIDesigner components (Health, DamageOnImpact and
 * DamageOnImpactAdvanced, ObjectPool and TimedAutoDestroy) inside the EngineLoop simulation. Each
 * test first resets EngineLoop. It then builds actors and trigger projectiles with the static
 * helpers and steps or runs simulated time so start-up, trigger and timer callbacks happen.
 * Finally it asserts on health values, pool state, playing audio and the SendMessage calls
 * captured by DamageRecorder. The helpers keep no state of their own; only EngineLoop's world
 * carries over inside a test, which is why each test begins with Reset.
 */
using System.Collections.Generic;
using AIDesigner;
using UnityEngine;
using Xunit;

namespace AIDesigner.Tests
{
    // Receives the custom SendMessage events of the components under test.
    public class DamageRecorder : MonoBehaviour
    {
        /// <summary>
        /// Records the order of the messages the components send by name; OnTaken is kept out of
        /// this list and summed into taken instead, so the call count in the first Health test
        /// counts only hit messages.
        /// </summary>
        public readonly List<string> calls = new List<string>();
        /// <summary>
        /// Holds only the most recent OnHit or OnShield argument; each new message overwrites it.
        /// </summary>
        public float lastValue;
        public float taken;
        void OnHit(float v) { calls.Add("OnHit"); lastValue = v; }
        void OnShield(float v) { calls.Add("OnShield"); lastValue = v; }
        /// <summary>
        /// Adds up rather than overwrites, so two hits of 15 and 5 leave taken at 20.
        /// </summary>
        void OnTaken(float v) { taken += v; }
        void OnDeath() { calls.Add("OnDeath"); }
        void OnRevive() { calls.Add("OnRevive"); }
        void OnAttack() { calls.Add("OnAttack"); }
    }

    public class DamageTests
    {
        /// <summary>
        /// Builds a damageable target: a solid BoxCollider that the trigger projectiles can
        /// overlap, and a Health whose health starts at the given value, 100 unless stated.
        /// </summary>
        static GameObject Actor(string name, Vector3 at, float health = 100f)
        {
            var go = new GameObject(name);
            go.transform.position = at;
            go.AddComponent<BoxCollider>();
            go.AddComponent<Health>().health = health;
            return go;
        }

        /// <summary>
        /// The trigger sphere has a radius of 0.1, so a projectile only overlaps colliders at
        /// nearly its own position; with prefab true the object is made through EngineLoop.Prefab,
        /// and the pool tests use it as the template to copy.
        /// </summary>
        static T Projectile<T>(string name, Vector3 at, bool prefab = false) where T : Component
        {
            var go = prefab ? EngineLoop.Prefab(name) : new GameObject(name);
            go.transform.position = at;
            var col = go.AddComponent<SphereCollider>();
            col.isTrigger = true;
            col.radius = 0.1f;
            return go.AddComponent<T>();
        }

        /// <summary>
        /// Gives the pool a single entry holding amount copies of prefab; a test that needs a
        /// second entry replaces objectsToPool before the first Step, so the pool sets up both
        /// entries.
        /// </summary>
        static ObjectPool Pool(GameObject prefab, int amount)
        {
            var pool = new GameObject("Object Pool").AddComponent<ObjectPool>();
            var entry = new ObjectPool.ObjectsToPool("pooled");
            entry.PoolObject = prefab;
            entry.AmountToPool = amount;
            pool.objectsToPool = new[] { entry };
            return pool;
        }

        /// <summary>
        /// Scans every AudioSource in the scene rather than the projectile's own, because the
        /// projectile may be destroyed or back in the pool while its clip is still expected to
        /// play.
        /// </summary>
        static bool Playing(AudioClip clip)
        {
            foreach (AudioSource a in UnityEngine.Object.FindObjectsOfType(typeof(AudioSource)))
                if (a.isPlaying && a.clip == clip) return true;
            return false;
        }

        [Fact]
        public void Health_TakesShieldsThenArmour_FiresHitEvents_GodModeIgnoresDamage()
        {
            EngineLoop.Reset();
            var go = Actor("Soldier", Vector3.zero);
            var h = go.GetComponent<Health>();
            var rec = go.AddComponent<DamageRecorder>();
            h.shields = 10f;
            h.armor = 5f;
            h.customScriptEvents = new Health.CustomScriptEvents("");
            h.customScriptEvents.functionOnHit = "OnHit";
            h.customScriptEvents.functionOnDamageTaken = "OnTaken";
            // One Step lets Health run its start-up before any damage arrives.
            EngineLoop.Step(0.02f);

            h.TakeDamage(30f);          // 10 to shields, 20 left, 5 stopped by armour
            Assert.Equal(0f, h.shields);
            Assert.Equal(85f, h.health);
            // OnHit carries the raw 30 that was dealt, not the 15 that health actually lost.
            Assert.Equal(30f, rec.lastValue);

            var attacker = new GameObject("Sniper");
            h.TakeDamageWithData(10f, attacker);
            Assert.Equal(80f, h.health);
            Assert.Same(attacker, h.GetLastAttacker());
            // One OnHit for each of the two damage calls; OnTaken messages are not in this list.
            Assert.Equal(2, rec.calls.Count);
            // 15 from the first hit plus 5 from the second, which is 10 minus the armour of 5.
            Assert.Equal(20f, rec.taken);          // the damage taken: what health lost

            // With godMode set, neither health nor the damage-taken total changes.
            h.godMode = true;
            h.TakeDamage(50f);
            Assert.Equal(80f, h.health);
            Assert.Equal(20f, rec.taken);
        }

        [Fact]
        public void Health_RegeneratesHealthAndShieldsEachSecondUpToTheirMaxima()
        {
            EngineLoop.Reset();
            var h = Actor("Soldier", Vector3.zero).GetComponent<Health>();
            h.shields = 50f;
            h.healthRegenRate = 5f;
            h.shieldRegenRate = 10f;
            EngineLoop.Step(0.02f);

            h.TakeDamage(70f);          // shields 50 -> 0, health 100 -> 80
            Assert.Equal(80f, h.health);
            EngineLoop.Run(2.5f);       // regen starts 1 s after DelayStart (itself 1 s after enable)
            // Over 2.5 s exactly one regen tick has happened: health 80 + 5 = 85 and shields 0 +
            // 10 = 10.
            Assert.Equal(85f, h.health);
            Assert.Equal(10f, h.shields);
            // Health needs three more ticks of 5 and shields four more of 10; six seconds give
            // more than that, and the asserts show both stop at their starting values of 100 and
            // 50.
            EngineLoop.Run(6f);
            Assert.Equal(100f, h.health);
            Assert.Equal(50f, h.shields);
        }

        [Fact]
        public void Health_DiesAtZero_KillReviveHealAndSetNewValues()
        {
            EngineLoop.Reset();
            var go = Actor("Soldier", Vector3.zero, 40f);
            var h = go.GetComponent<Health>();
            var rec = go.AddComponent<DamageRecorder>();
            h.healthRegenRate = 5f;
            h.customScriptEvents = new Health.CustomScriptEvents("");
            h.customScriptEvents.functionOnDeath = "OnDeath";
            h.customScriptEvents.functionOnRevive = "OnRevive";
            // Lets start-up and the regen delay pass before the actor dies.
            EngineLoop.Run(1.5f);

            // 60 damage against 40 health clears alive at once, but OnDeath arrives only after
            // simulated time passes.
            h.TakeDamage(60f);
            Assert.False(h.alive);
            EngineLoop.Run(0.2f);       // CheckHealth reports the death
            Assert.Equal(new[] { "OnDeath" }, rec.calls);

            // Revive restores the starting 40 and sends OnRevive synchronously, with no Run
            // needed.
            h.Revive();
            Assert.True(h.alive);
            Assert.Equal(40f, h.health);
            Assert.Equal("OnRevive", rec.calls[1]);
            h.TakeDamage(20f);
            EngineLoop.Run(2.5f);       // regens run again after the revival
            // 40 − 20 = 20, then two regen ticks of 5 reach 30.
            Assert.Equal(30f, h.health);
            h.Kill();
            // The second death shows that a Kill is reported through the same single OnDeath
            // message.
            EngineLoop.Run(0.5f);       // one Kill, one death message
            Assert.Equal(new[] { "OnDeath", "OnRevive", "OnDeath" }, rec.calls);

            // After SetNewHealth(200), 100 damage leaves 100 of 200, which is 50 percent.
            h.SetNewHealth(200f);
            h.TakeDamage(100f);
            Assert.Equal(50f, h.GetHealthPercentage());
            // Healing stops at the new maximum of 200.
            h.HealHealth(500f);
            Assert.Equal(200f, h.health);
            h.SetNewShield(30f);
            // HealShield does not push shields past the 30 given by SetNewShield.
            h.HealShield(10f);
            Assert.Equal(30f, h.shields);
            h.SetNewArmor(7f);
            Assert.Equal(7f, h.GetArmor());

            // Kill zeroes health and clears alive immediately, without a Run.
            h.Kill();
            Assert.False(h.alive);
            Assert.Equal(0f, h.health);
        }

        [Fact]
        public void DamageOnImpact_DamagesWithAttacker_HeadshotKills_SelfDestructs()
        {
            EngineLoop.Reset();
            var soldier = Actor("Soldier", Vector3.zero);
            // The head sits 2 m up as a child of the soldier, with its own collider and
            // InstantKillHitArea, so the second bullet overlaps only the head.
            var head = new GameObject("Head");
            head.transform.SetParent(soldier.transform);
            head.transform.position = new Vector3(0f, 2f, 0f);
            head.AddComponent<BoxCollider>();
            head.AddComponent<InstantKillHitArea>();
            var shooter = new GameObject("Shooter");
            EngineLoop.Step(0.02f);

            var b1 = Projectile<DamageOnImpact>("Bullet", Vector3.zero);
            b1.damage = 25f;
            b1.destroyOnImpact = true;
            b1.gameObject.AddComponent<AttackerInfo>().attacker = shooter;
            b1.gameObject.AddComponent<AudioSource>();
            b1.soundEffect = new AudioClip();
            // One Step fires the overlap: 25 damage takes the soldier from 100 to 75, and the
            // attacker comes from the bullet's AttackerInfo.
            EngineLoop.Step(0.02f);
            var h = soldier.GetComponent<Health>();
            Assert.Equal(75f, h.health);
            Assert.Same(shooter, h.lastAttacker);
            Assert.True(b1 == null);
            Assert.True(Playing(b1.soundEffect));             // the impact sound outlives the bullet

            // This bullet keeps its default damage; the kill comes from the InstantKillHitArea on
            // the head.
            Projectile<DamageOnImpact>("Bullet", new Vector3(0f, 2f, 0f));
            EngineLoop.Step(0.02f);
            Assert.False(h.alive);

            // At x = 50 the bullet touches nothing, so only its 1 s self-destruct timer removes
            // it: it is still there after 0.9 s and gone after 1.1 s.
            var stray = Projectile<DamageOnImpact>("Bullet", new Vector3(50f, 0f, 0f));
            stray.autoDestroy = true;
            stray.secondsToSelfDestruct = 1f;
            EngineLoop.Run(0.9f);
            Assert.False(stray == null);
            EngineLoop.Run(0.2f);
            Assert.True(stray == null);
        }

        [Fact]
        public void DamageOnImpact_SendsMessageToObjectWithoutHealth()
        {
            EngineLoop.Reset();
            var wall = new GameObject("Wall");
            wall.AddComponent<BoxCollider>();
            var rec = wall.AddComponent<DamageRecorder>();
            // The wall has no Health, so the damage of 12 reaches it only as the onHitFunctionName
            // message.
            var b = Projectile<DamageOnImpact>("Bullet", Vector3.zero);
            b.damage = 12f;
            b.onHitFunctionName = "OnHit";
            EngineLoop.Step(0.02f);
            Assert.Equal(12f, rec.lastValue);
        }

        [Fact]
        public void DamageOnImpactAdvanced_HitsHealthInParent_Splashes_Pushes_ReturnsToPool()
        {
            EngineLoop.Reset();
            // The soldier has Health but no collider; its child Body carries the collider at the
            // origin, so the hit must find the Health on the parent.
            var soldier = new GameObject("Soldier");
            soldier.AddComponent<Health>();
            var body = new GameObject("Body");
            body.transform.SetParent(soldier.transform);
            body.AddComponent<BoxCollider>();
            // The ally stands 3 m away, inside the 5 m splash, and its child Arm adds a second
            // collider at the same spot.
            var ally = Actor("Ally", new Vector3(3f, 0f, 0f));
            var arm = new GameObject("Arm");
            arm.transform.SetParent(ally.transform);
            arm.AddComponent<BoxCollider>();
            // At 30 m the far actor is outside AOERadius 5 and must stay untouched.
            var far = Actor("Far", new Vector3(30f, 0f, 0f));
            // The crate is sqrt(8) ≈ 2.83 m away, inside the splash; it has no Health, and gravity
            // is off so any velocity comes from the push.
            var crate = new GameObject("Crate");
            crate.transform.position = new Vector3(2f, 0f, 2f);
            crate.AddComponent<BoxCollider>();
            var rb = crate.AddComponent<Rigidbody>();
            rb.useGravity = false;
            var crateRec = crate.AddComponent<DamageRecorder>();

            var prefab = Projectile<DamageOnImpactAdvanced>("Rocket", Vector3.zero, true).gameObject;
            var rocketPrefab = prefab.GetComponent<DamageOnImpactAdvanced>();
            rocketPrefab.damage = 20f;
            rocketPrefab.destroyOnImpact = true;
            rocketPrefab.enableSplashDamage = true;
            rocketPrefab.AOERadius = 5f;
            rocketPrefab.onHitFunctionName = "OnHit";
            prefab.AddComponent<AudioSource>();
            rocketPrefab.soundEffect = new AudioClip();
            var pool = Pool(prefab, 1);
            EngineLoop.Step(0.02f);

            // The rocket is taken from the pool far away at z = -20 and stepped once, then moved
            // onto the soldier, so the hit happens on an activated pooled copy.
            var rocket = pool.GetObject(prefab, new Vector3(0f, 0f, -20f), Quaternion.identity);
            EngineLoop.Step(0.02f);
            rocket.transform.position = Vector3.zero;
            EngineLoop.Step(0.02f);

            Assert.Equal(80f, soldier.GetComponent<Health>().health);   // direct hit; the splash spares the struck actor
            Assert.Equal(80f, ally.GetComponent<Health>().health);      // one splash for two colliders
            Assert.Equal(100f, far.GetComponent<Health>().health);
            // The crate lacks Health, so it receives the onHitFunctionName message instead of
            // damage.
            Assert.Contains("OnHit", crateRec.calls);                    // each nearby non-actor is told
            Assert.Equal(20f, crateRec.lastValue);                       // ... the damage
            Assert.True(rb.velocity.magnitude > 0f);
            Assert.False(rocket == null);                                // back in the pool, not destroyed
            Assert.False(rocket.activeSelf);
            Assert.True(Playing(rocketPrefab.soundEffect));        // ... and its impact sound still plays
        }

        [Fact]
        public void DamageOnImpactAdvanced_NonActorGetsDamageMessage_AndNonActorSound()
        {
            EngineLoop.Reset();
            var wall = new GameObject("Wall");
            wall.AddComponent<BoxCollider>();
            var rec = wall.AddComponent<DamageRecorder>();
            var spark = EngineLoop.Prefab("Spark");
            var clip = new AudioClip();

            // Both bullets overlap the wall in the same Step; b1 delivers the message, b2 plays
            // its non-actor clip once on its own AudioSource and spawns the spark where it hit, at
            // the origin.
            var b1 = Projectile<DamageOnImpactAdvanced>("Bullet", Vector3.zero);
            b1.damage = 12f;
            b1.onHitFunctionName = "OnHit";
            var b2 = Projectile<DamageOnImpactAdvanced>("Bullet", Vector3.zero);
            var audio = b2.gameObject.AddComponent<AudioSource>();
            b2.onHitEffectNonActor = spark;
            b2.soundEffectNonActor = clip;
            EngineLoop.Step(0.02f);

            Assert.Equal(12f, rec.lastValue);
            Assert.Equal(1, audio.playCount);
            Assert.Same(clip, audio.clip);
            Assert.Equal(Vector3.zero, GameObject.Find("Spark(Clone)").transform.position);
        }

        [Fact]
        public void DamageOnImpactAdvanced_GrenadeExplodesAfterTimer()
        {
            EngineLoop.Reset();
            var near = Actor("Near", Vector3.zero);
            var arm = new GameObject("Arm");
            arm.transform.SetParent(near.transform);
            arm.AddComponent<BoxCollider>();                // two colliders, one splash
            var far = Actor("Far", new Vector3(20f, 0f, 0f));
            var crate = new GameObject("Crate");
            crate.transform.position = new Vector3(1.5f, 0f, 0f);
            crate.AddComponent<BoxCollider>();
            var rb = crate.AddComponent<Rigidbody>();
            rb.useGravity = false;
            EngineLoop.Step(0.02f);
            // The grenade starts inside the near actor's collider; radius 3 is the push range,
            // while AOERadius 5 is the damage range.
            var g = Projectile<DamageOnImpactAdvanced>("Grenade", Vector3.zero);
            g.isGrenade = true;
            g.radius = 3f;
            g.damageTimer = 1f;
            g.damage = 50f;
            g.enableSplashDamage = true;
            g.AOERadius = 5f;
            g.destroyOnImpact = true;
            g.gameObject.AddComponent<AudioSource>();
            g.soundEffect = new AudioClip();

            EngineLoop.Run(0.5f);                 // touching the actor does nothing in grenade mode
            Assert.Equal(100f, near.GetComponent<Health>().health);
            // 1.1 s in total passes damageTimer 1: near loses 50 once despite its two colliders,
            // and far at 20 m is out of range.
            EngineLoop.Run(0.6f);
            Assert.Equal(50f, near.GetComponent<Health>().health);
            Assert.Equal(100f, far.GetComponent<Health>().health);
            Assert.True(rb.velocity.x > 0f && rb.velocity.y > 0f);   // pushed away and up, 1.5 m inside the radius of 3
            Assert.True(g == null);
            Assert.True(Playing(g.soundEffect));
        }

        [Fact]
        public void PooledProjectiles_SelfDestructAndExplodeAgainWhenReused()
        {
            EngineLoop.Reset();
            var bullet = Projectile<DamageOnImpact>("Bullet", Vector3.zero, true);
            bullet.autoDestroy = true;
            bullet.secondsToSelfDestruct = 1f;
            var grenade = Projectile<DamageOnImpactAdvanced>("Grenade", Vector3.zero, true);
            grenade.isGrenade = true;
            grenade.damageTimer = 1f;
            grenade.damage = 10f;
            grenade.enableSplashDamage = true;
            grenade.AOERadius = 5f;
            grenade.destroyOnImpact = true;
            var pool = Pool(bullet.gameObject, 1);
            var entry = new ObjectPool.ObjectsToPool("grenades");
            entry.PoolObject = grenade.gameObject;
            entry.AmountToPool = 1;
            // Appends a grenade entry to the pool, so it holds one bullet and one grenade; this is
            // set before the Step so both are created at start-up.
            pool.objectsToPool = new[] { pool.objectsToPool[0], entry };
            // The grenade is spawned at z = 58, 2 m from the target, inside AOERadius 5.
            var target = Actor("Target", new Vector3(0f, 0f, 60f));
            EngineLoop.Step(0.02f);

            for (int use = 1; use <= 2; use++)
            {
                // At x = 50 the bullet touches nothing, so only its 1 s timer returns it to the
                // pool.
                var b = pool.GetObject(bullet.gameObject, new Vector3(50f, 0f, 0f), Quaternion.identity);
                var g = pool.GetObject(grenade.gameObject, new Vector3(0f, 0f, 58f), Quaternion.identity);
                EngineLoop.Run(1.2f);
                Assert.False(b.activeSelf);                               // back in the pool after its time
                Assert.False(g.activeSelf);
                // 90 after the first use and 80 after the second; the second drop shows the fuse
                // and explosion start again on a reused grenade.
                Assert.Equal(100f - 10f * use, target.GetComponent<Health>().health);   // exploded each time
            }
        }

        [Fact]
        public void ObjectPool_HandsOutGrowsAndTakesBack_TimedAutoDestroyRemoves()
        {
            EngineLoop.Reset();
            var prefab = EngineLoop.Prefab("Coin");
            var pool = Pool(prefab, 1);
            var smoke = new GameObject("Smoke").AddComponent<TimedAutoDestroy>();
            smoke.destroyTime = 0.5f;
            EngineLoop.Step(0.02f);

            var a = pool.GetObject(prefab, new Vector3(1f, 0f, 0f), Quaternion.identity);
            Assert.True(a.activeSelf);
            Assert.Equal(new Vector3(1f, 0f, 0f), a.transform.position);
            // The single pooled copy is already out, so GetObject makes a new one.
            var b = pool.GetObject(prefab);                // pool empty: a new one
            Assert.True(b.activeSelf);
            Assert.NotSame(a, b);
            pool.ReturnObject(a);
            Assert.False(a.activeSelf);
            // A returned object is handed out again before any new one is made.
            Assert.Same(a, pool.GetObject(prefab));
            pool.ReturnObject(b);
            Assert.Same(b, pool.GetObject(prefab));       // the grown one is pooled too

            Assert.False(smoke == null);
            // 0.6 s passes the destroyTime of 0.5.
            EngineLoop.Run(0.6f);
            Assert.True(smoke == null);
        }
    }
}
