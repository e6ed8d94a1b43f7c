using System.Linq;
using AIDesigner;
using UnityEngine;
using Xunit;

namespace AIDesigner.Tests
{
    public class AttackTests
    {
        /// <summary>
        /// The prefab is an asset, so it stays out of the scene; the pool entry asks for 20 copies,
        /// and only active copies count as fired.
        /// </summary>
        static ObjectPool BulletPool(out GameObject prefab)
        {
            prefab = EngineLoop.Prefab("Bullet");
            prefab.AddComponent<AttackerInfo>();
            var pool = new GameObject("Object Pool").AddComponent<ObjectPool>();
            var entry = new ObjectPool.ObjectsToPool("bullets");
            entry.PoolObject = prefab;
            entry.AmountToPool = 20;
            pool.objectsToPool = new[] { entry };
            return pool;
        }

        /// <summary>
        /// Only the first pool entry is read, and a bullet counts while it is active, so the count
        /// is the number of bullets out at that moment.
        /// </summary>
        static GameObject[] Fired(ObjectPool pool) => pool.objectsToPool[0].SpawnedObjects.Where(b => b.activeSelf).ToArray();

        static GameObject Shooter(string faction)
        {
            var go = new GameObject("Shooter");
            go.AddComponent<Identity>().faction = faction;
            return go;
        }

        /// <summary>
        /// A child transform at a local offset; with the owner at the origin and unrotated, the
        /// world position equals the offset.
        /// </summary>
        static Transform Muzzle(GameObject owner, Vector3 local)
        {
            var m = new GameObject("Muzzle");
            m.transform.SetParent(owner.transform);
            m.transform.localPosition = local;
            return m.transform;
        }

        /// <summary>
        /// The 2 m box lets ray and trigger checks find the enemy, and Health gives the damage
        /// checks a value to read.
        /// </summary>
        static GameObject Enemy(Vector3 at)
        {
            var go = new GameObject("Enemy");
            go.transform.position = at;
            go.AddComponent<BoxCollider>().size = new Vector3(2f, 2f, 2f);
            go.AddComponent<Health>();
            return go;
        }

        /// <summary>
        /// A Blue listener with a collider; only its noiseDetected flag is checked.
        /// </summary>
        static Awareness Listener(Vector3 at)
        {
            var go = new GameObject("Listener");
            go.transform.position = at;
            go.AddComponent<BoxCollider>();
            go.AddComponent<Identity>().faction = "Blue";
            return go.AddComponent<Awareness>();
        }

        [Fact]
        public void RangedAttackBasic_FiresPooledBulletsAtTarget_StopsWhenTargetLost()
        {
            EngineLoop.Reset();
            var pool = BulletPool(out var prefab);
            var shooter = Shooter("Red");
            var rec = shooter.AddComponent<DamageRecorder>();
            var gun = shooter.AddComponent<RangedAttackBasic>();
            gun.shootPosition = Muzzle(shooter, new Vector3(0f, 1f, 0.5f));
            gun.bulletToFire = prefab;
            gun.aimCheat = true;
            gun.sendFunction = true;
            gun.functionOnAttack = "OnAttack";
            shooter.AddComponent<Awareness>();
            gun.sendNoise = true;                          // heard within noiseDistance (30), not far above
            // The near listener is 20 m away on the ground and the high one 60 m up, one inside
            // and one outside the 30 m noise range.
            var near = Listener(new Vector3(0f, 0f, 20f));
            var high = Listener(new Vector3(0f, 60f, 0f));
            // No TargetController is added by hand; the test relies on one having come with the
            // attack components added above.
            var tc = shooter.GetComponent<TargetController>();
            tc.useCustomTargetCode = true;
            var enemy = Enemy(new Vector3(5f, 1f, 10f));
            tc.currentTarget = enemy;
            tc.canRangedAttack = true;

            EngineLoop.Run(3.5f);                         // tick starts at 2 s, one shot per burst
            var fired = Fired(pool);
            Assert.Equal(3, fired.Length);
            Assert.Same(shooter, fired[0].GetComponent<AttackerInfo>().attacker);
            Assert.Equal("Red", fired[0].GetComponent<AttackerInfo>().attackerFaction);
            // The muzzle at (0, 1, 0.5) aims at the enemy at (5, 1, 10): direction (5, 0, 9.5),
            // normalized about (0.47, 0, 0.88), so both checks hold.
            Assert.True(fired[0].transform.forward.z > 0.8f);
            Assert.True(fired[0].transform.forward.x > 0.4f);   // aimed at the target's x
            Assert.Contains("OnAttack", rec.calls);
            Assert.True(near.noiseDetected);
            Assert.False(high.noiseDetected);

            // With the target gone, firing must stop within 0.2 s, and the bullet count must stay
            // at 3 for the next 3 s.
            tc.currentTarget = null;
            tc.canRangedAttack = false;
            EngineLoop.Run(0.2f);
            Assert.False(gun.isFiring);
            EngineLoop.Run(3f);
            Assert.Equal(3, Fired(pool).Length);

            tc.currentTarget = enemy;
            tc.canRangedAttack = true;
            EngineLoop.Run(1f);
            gun.enabled = false;                          // disabled mid-burst, then enabled again
            gun.enabled = true;
            var shots = Fired(pool).Length;
            EngineLoop.Run(3f);                           // the tick resumes 2 s later and fires again
            Assert.True(Fired(pool).Length > shots);
        }

        [Fact]
        public void RangedAttackAdvanced_FiresFromEveryShootPoint_AndHitscanDamages()
        {
            EngineLoop.Reset();
            var pool = BulletPool(out var prefab);
            var shooter = Shooter("Red");
            var gun = shooter.AddComponent<RangedAttackAdvanced>();
            // Two muzzles, 0.25 m to either side, so each burst fires from both.
            gun.shootPositions = new[] { Muzzle(shooter, new Vector3(-0.25f, 1f, 0.5f)), Muzzle(shooter, new Vector3(0.25f, 1f, 0.5f)) };
            gun.bulletToFire = prefab;
            gun.shotsPerBurst = 2;
            gun.aimCheat = true;
            // The inaccuracy makes bullets from different shots differ in direction, which the
            // angle check below relies on.
            gun.inaccuracyMod = 0.5f;
            gun.enableProceduralAnimations = true;
            var anim = shooter.AddComponent<ProceduralAnimator>();
            anim.autoPlayRandom = false;
            anim.bones.spine = Muzzle(shooter, Vector3.up);
            var tc = shooter.GetComponent<TargetController>();
            tc.useCustomTargetCode = true;
            var enemy = Enemy(new Vector3(8f, 1f, 8f));
            tc.currentTarget = enemy;
            tc.canRangedAttack = true;

            EngineLoop.Run(2.65f);                        // first burst: 2 shots x 2 shoot points
            Assert.Equal(4, Fired(pool).Length);
            // From a muzzle near (0, 1, 0.5) to the enemy at (8, 1, 8) the direction is about
            // (7.75, 0, 7.5), whose normalized x is about 0.72.
            Assert.True(Fired(pool)[0].transform.forward.x > 0.6f);   // aimed at the target's x
            Assert.True(Vector3.Angle(Fired(pool)[0].transform.forward, Fired(pool)[2].transform.forward) > 0.1f);   // spread

            // In hitscan mode no new pooled bullets appear, yet the enemy must lose at least 30
            // health.
            gun.SwitchWeaponToHitscan();
            EngineLoop.Run(0.5f);
            Assert.Equal(4, Fired(pool).Length);
            Assert.True(enemy.GetComponent<Health>().health <= 70f);
            tc.canRangedAttack = false;                   // out of range: stop and let the spine go
            EngineLoop.Run(0.2f);
            Assert.False(gun.isFiring);
            // The target is moved to the shooter's other side after firing has stopped; one frame
            // later the animator's diffX must be exactly 15.
            enemy.transform.position = new Vector3(-8f, 1f, 8f);
            EngineLoop.Step(0.02f);
            Assert.Equal(15f, anim.diffX);

            gun.SwitchWeaponToProjectile();
            tc.canRangedAttack = true;
            EngineLoop.Run(2.5f);                         // the tick resumes 2 s after the stop
            gun.enabled = false;                          // disabled mid-burst, then enabled again
            gun.enabled = true;
            var shots = Fired(pool).Length;
            EngineLoop.Run(3f);
            Assert.True(Fired(pool).Length > shots);
        }

        [Fact]
        public void MeleeAttackBasic_EnablesWeaponAfterDelay_WeaponHurtsOnlyEnemies_HeadKills()
        {
            EngineLoop.Reset();
            var knight = Shooter("Knights");
            var rec = knight.AddComponent<DamageRecorder>();
            // The sword is a child 1 m ahead of the knight, so it follows the knight, and moving
            // an enemy to its world position puts the two in contact.
            var sword = new GameObject("Sword");
            sword.transform.SetParent(knight.transform);
            sword.transform.localPosition = new Vector3(0f, 0f, 1f);
            var weapon = sword.AddComponent<MeleeWeapon>();
            weapon.damage = 10f;
            // The weapon is told its owner, the knight.
            weapon.self = knight;
            var melee = knight.AddComponent<MeleeAttackBasic>();
            melee.meleeWeaponModel = sword;
            melee.delayTime = 0.5f;
            melee.timeBetweenAttacks = 1f;
            melee.sendFunction = true;
            melee.functionOnAttack = "OnAttack";
            var tc = knight.GetComponent<TargetController>();
            tc.useCustomTargetCode = true;
            // The orc's head is a child 3 m above it with its own collider and the instant-kill
            // area.
            var orc = Enemy(new Vector3(10f, 0f, 0f));
            orc.AddComponent<Identity>().faction = "Orcs";
            var head = new GameObject("Head");
            head.transform.SetParent(orc.transform);
            head.transform.localPosition = new Vector3(0f, 3f, 0f);
            head.AddComponent<BoxCollider>();
            head.AddComponent<InstantKillHitArea>();
            // The squire has the knight's own faction, so it serves as the ally that must take no
            // damage.
            var squire = Enemy(new Vector3(-10f, 0f, 0f));
            squire.AddComponent<Identity>().faction = "Knights";
            // One frame first, so Start has run on every component before a target is set.
            EngineLoop.Step(0.02f);

            tc.currentTarget = orc;
            tc.canMeleeAttack = true;
            // After 0.3 s the 0.5 s delay has not passed, so damage is off; by 0.8 s it is on.
            EngineLoop.Run(0.3f);
            Assert.False(weapon.damageEnabled);
            EngineLoop.Run(0.5f);
            Assert.True(weapon.damageEnabled);

            // Both bodies overlap the sword: the orc drops from 100 to 90 by the weapon's 10
            // damage, while the squire keeps 100.
            orc.transform.position = sword.transform.position;
            squire.transform.position = sword.transform.position;
            EngineLoop.Step(0.02f);
            Assert.Equal(90f, orc.GetComponent<Health>().health);
            Assert.Equal(100f, squire.GetComponent<Health>().health);

            EngineLoop.Run(2f);                           // attacks at 1.1 s and 2.1 s
            Assert.Equal(2, rec.calls.Count(c => c == "OnAttack"));

            // The orc is lowered by 3 m, so its head at +3 m lands on the sword, and that hit must
            // kill it.
            orc.transform.position = sword.transform.position - new Vector3(0f, 3f, 0f);
            EngineLoop.Step(0.02f);
            Assert.False(orc.GetComponent<Health>().alive);

            tc.canMeleeAttack = false;
            EngineLoop.Run(0.2f);
            Assert.False(weapon.damageEnabled);

            // The attack is restarted and stopped again within 0.2 s; 0.6 s later, past where the
            // 0.5 s delay would have ended, damage must still be off.
            tc.canMeleeAttack = true;                     // stopped again before the 0.5 s delay ends
            EngineLoop.Run(0.2f);
            tc.canMeleeAttack = false;
            EngineLoop.Run(0.6f);
            Assert.False(weapon.damageEnabled);
        }

        [Fact]
        public void ThrowController_ThrowsWhenBrainAllows_CountsDown_ReloadRefills()
        {
            EngineLoop.Reset();
            // The grenade prefab has no Rigidbody, yet the checks on the thrown copy read one from
            // it.
            var grenade = EngineLoop.Prefab("Grenade");
            var thrower = new GameObject("Thrower");
            thrower.transform.position = new Vector3(20f, 0f, 0f);
            var brain = thrower.AddComponent<Brain>();
            brain.enabled = false;                        // only its throw permission is used here
            brain.canThrow = true;
            var tc = thrower.AddComponent<ThrowController>();
            tc.objectToThrow = grenade;
            tc.throwPosition = Muzzle(thrower, new Vector3(0f, 1.5f, 0.5f));
            tc.attachToObject = true;                     // held in the hand until the throw
            tc.objectsLeft = 2;
            tc.maxObjects = 2;
            // The next throw comes 1 to 1.5 s after the last.
            tc.minTimeBetweenThrows = 1f;
            tc.maxTimeBetweenThrows = 1.5f;

            EngineLoop.Run(3.5f);
            Assert.Equal(1, tc.objectsLeft);
            // The copy is found by the clone name that Instantiate gives it.
            var thrown = GameObject.Find("Grenade(Clone)");
            Assert.True(thrown.GetComponent<Rigidbody>().velocity.y > 0f);
            Assert.Equal(0f, thrown.GetComponent<Rigidbody>().velocity.x, 3);   // 5 m ahead of the thrower
            // The thrower moves after the throw, but the grenade's x stays at 20, so it is no
            // longer attached to the muzzle.
            thrower.transform.position = new Vector3(30f, 0f, 0f);
            Assert.Equal(20f, thrown.transform.position.x, 3);                  // flies free of the hand

            EngineLoop.Run(5.5f);                         // both thrown, then a throw with none left
            Assert.Equal(0, tc.objectsLeft);
            // Reload fills objectsLeft back up to maxObjects (2).
            tc.Reload();
            Assert.Equal(2, tc.objectsLeft);
            EngineLoop.Run(4f);                           // throwing resumes
            Assert.True(tc.objectsLeft < 2);
        }
    }
}
