/*
 * Drives a ranged attack from a polling loop. TK runs every 0.1 s, starting 2 s after the
 * component is enabled, checks the cached health and target modules, and either starts a burst or
 * stops one. A started burst waits timeBetweenShots, then StartBurstFireSequence plays the start
 * effects, emits noise and repeats FireOneShot every 0.1 s. Each FireOneShot fires from every
 * shoot position, either as a pooled projectile or as a raycast hit, and after shotsPerBurst
 * counted calls it cancels itself and schedules the next burst. The isFiring flag keeps TK from
 * stacking bursts.
 */
using System;
using UnityEngine;

namespace AIDesigner
{
	[AddComponentMenu("AI Designer/Combat Controllers/Add Ranged Attack (ADV)")]
	[RequireComponent(typeof(PerformanceCache))]
	[RequireComponent(typeof(TargetController))]
	public class RangedAttackAdvanced : Base
	{
		public enum DamageCollisionType
		{
			Projectile,
			InstantHit
		}

		[Header("PROCEDURAL AIMING (reqs Procedural Animator)")]
		public bool enableProceduralAnimations;

		public float timeBetweenShots = 0.3f;

		[Range(0f, 3f)]
		public float inaccuracyMod = 0.02f;

		[HideInInspector]
		public bool isFiring;

		[Header("BURST SHOT SETTINGS")]
		[Range(1f, 99f)]
		public int shotsPerBurst = 1;

		[Header("ATTACK STATS")]
		public Transform[] shootPositions;

		public bool aimCheat;

		[Range(0.1f, 2f)]
		public float aimHeightOffset = 0.5f;

		/// <summary>
		/// Counts FireOneShot calls that found a target, not bullets; reset at each burst start and
		/// on stop.
		/// </summary>
		private int shotsFired;

		[Header("WEAPON TYPE?")]
		public RangedAttackAdvanced.DamageCollisionType damageCollisionType;

		[Header("IF PROJECTILE WEAPON (COLLIDER-BASED DAMAGE)")]
		public GameObject bulletToFire;

		private GameObject spawnedBullet;

		[Header("IF HIT-SCAN WEAPON (INSTANT HIT)")]
		public float hitscanDistance = 100f;

		public float hitscanMinDamage = 15f;

		public float hitscanMaxDamage = 15f;

		[Header("Hit-Scan SendMessage Function (optional)")]
		public string onHitFunctionName = "";

		public GameObject hitscanOnHitEffect;

		public AudioClip hitscanSoundClip;

		[Header("MUZZLE FLASH (LOOP PARTICLE FX ATTACHED)")]
		public GameObject attachedMuzzleFlash;

		public float muzzleShowTime = 0.5f;

		[Header("ATTACK NOISE DISTANCE (ALERT ENEMY AI)")]
		public bool sendNoise;

		public float noiseDistance = 30f;

		[Header("{ EFFECTS BUILDER }")]
		public string onBeginAttack = "";

		public string onFireOneShot = "";

		[Header("Custom Scripting (Send Message)")]
		public bool sendFunction;

		public string functionOnAttack = "";

		public string functionOnFireOneShot = "";

		private GameObject currentTarget;

		private PerformanceCache cache;

		private ProceduralAnimator proceduralAnimator;

		private AudioSource audioSource;
		public void ExecuteRangedAttack()
		{
			if (this.enableProceduralAnimations && this.proceduralAnimator != null)
			{
				// The target comes from cache.targetMod, which must hold a current target whenever
				// procedural animations are enabled.
				this.proceduralAnimator.SetNewTarget(this.cache.targetMod.currentTarget.transform);
			}
			if (!this.isFiring)
			{
				// Setting isFiring right away keeps TK, which polls every 0.1 s, from queuing a
				// second burst while this one is pending or running.
				base.Invoke("StartBurstFireSequence", this.timeBetweenShots);
				this.isFiring = true;
			}
		}
		public void SwitchWeaponToProjectile()
		{
			this.damageCollisionType = RangedAttackAdvanced.DamageCollisionType.Projectile;
		}
		private void PlayEffect(string effectName)
		{
			if (this.cache.ebx != null && effectName != "")
			{
				this.cache.ebx.Play(effectName);
			}
		}
		private void OnEnable()
		{
			// OnDisable cancels this polling, so each enable restarts it with a fresh 2 s delay.
			base.InvokeRepeating("TK", 2f, 0.1f);
		}
		private void Start()
		{
			this.cache = base.GetComponent<PerformanceCache>();
			this.proceduralAnimator = base.GetComponent<ProceduralAnimator>();
			this.HideMuzzleFlash();
			base.Invoke("DelayStart", 1f);
		}
		public void StopRangedAttack()
		{
			// Cancelling every invoke also stops TK, so it is registered again below, with another
			// 2 s delay before polling resumes.
			base.CancelInvoke();
			this.shotsFired = 0;
			this.isFiring = false;
			base.InvokeRepeating("TK", 2f, 0.1f);
			this.HideMuzzleFlash();
		}
		public void FireOneShot()
		{
			// With shotsPerBurst 3 and timeBetweenShots 0.3, shots go out at 0.1, 0.2 and 0.3 s.
			// The call at 0.4 s ends the burst, and the next burst begins 0.3 s later. Calls with
			// no target don't count, so the repeat keeps running.
			if (this.shotsFired >= this.shotsPerBurst)
			{
				base.CancelInvoke("FireOneShot");
				base.Invoke("StartBurstFireSequence", this.timeBetweenShots);
				return;
			}
			this.currentTarget = base.GetComponent<TargetController>().currentTarget;
			if (this.currentTarget != null)
			{
				if (this.onFireOneShot != "")
				{
					this.PlayEffect(this.onFireOneShot);
				}
				if (this.sendFunction && this.functionOnFireOneShot != "")
				{
					base.SendMessage(this.functionOnFireOneShot, SendMessageOptions.DontRequireReceiver);
				}
				Transform[] array = this.shootPositions;
				for (int i = 0; i < array.Length; i++)
				{
					Transform shootPosition = array[i];
					// Each shoot position restarts the hide timer, so the flash stays on for
					// muzzleShowTime after the latest shot.
					base.CancelInvoke("HideMuzzleFlash");
					if (this.attachedMuzzleFlash != null)
					{
						this.attachedMuzzleFlash.SetActive(true);
						base.Invoke("HideMuzzleFlash", this.muzzleShowTime);
					}
					Collider targetCollider = this.currentTarget.GetComponent<Collider>();
					Vector3 position;
					if (targetCollider != null)
					{
						// Aims at the centre of the collider bounds rather than at the target's
						// pivot.
						position = new Vector3(targetCollider.bounds.center.x, targetCollider.bounds.center.y, targetCollider.bounds.center.z);
					}
					else
					{
						position = this.currentTarget.transform.position;
					}
					if (this.inaccuracyMod > 0f)
					{
						// Each axis moves on its own by up to inaccuracyMod; 0.02 gives a cube
						// 0.04 units wide around the aim point.
						position = new Vector3(position.x + UnityEngine.Random.Range(-this.inaccuracyMod, this.inaccuracyMod), position.y + UnityEngine.Random.Range(-this.inaccuracyMod, this.inaccuracyMod), position.z + UnityEngine.Random.Range(-this.inaccuracyMod, this.inaccuracyMod));
					}
					if (this.aimCheat)
					{
						// Without aimCheat the jittered point is never used, and projectiles and
						// raycasts follow the shoot position's current facing.
						shootPosition.LookAt(position);
					}
					if (this.damageCollisionType == RangedAttackAdvanced.DamageCollisionType.Projectile)
					{
						if (this.cache.objectPool == null)
						{
							// Returning here leaves the whole call, so the remaining shoot
							// positions don't fire and shotsFired doesn't advance.
							return;
						}
						if (this.bulletToFire != null)
						{
							this.spawnedBullet = this.cache.objectPool.GetObject(this.bulletToFire, shootPosition.position, shootPosition.rotation);
						}
						else
						{
							this.spawnedBullet = null;
						}
						if (this.spawnedBullet == null)
						{
							return;
						}
						if (this.spawnedBullet.GetComponent<AttackerInfo>() != null && this.spawnedBullet.GetComponent<AttackerInfo>() != null)
						{
							// Tags the projectile with this object's faction and identity; that
							// needs an Identity component on this object.
							this.spawnedBullet.GetComponent<AttackerInfo>().attackerFaction = base.GetComponent<Identity>().faction;
							this.spawnedBullet.GetComponent<AttackerInfo>().attacker = base.gameObject;
						}
					}
					else if (this.damageCollisionType == RangedAttackAdvanced.DamageCollisionType.InstantHit)
					{
						RaycastHit raycastHit;
						if (Physics.Raycast(shootPosition.position, shootPosition.forward, out raycastHit, this.hitscanDistance))
						{
							if (this.hitscanSoundClip != null && this.audioSource != null)
							{
								this.audioSource.clip = this.hitscanSoundClip;
								this.audioSource.Play();
							}
							if (this.hitscanOnHitEffect != null)
							{
								UnityEngine.Object.Instantiate(this.hitscanOnHitEffect, raycastHit.point, Quaternion.identity);
							}
							float hitDamage = 0f;
							// Equal bounds give a fixed damage; otherwise a float Random.Range
							// picks a value between them.
							if (this.hitscanMinDamage == this.hitscanMaxDamage)
							{
								hitDamage = this.hitscanMaxDamage;
							}
							else
							{
								hitDamage = UnityEngine.Random.Range(this.hitscanMinDamage, this.hitscanMaxDamage);
							}
							// Health takes precedence; only objects without it get the message,
							// and RequireReceiver logs an error if nothing handles it.
							if (raycastHit.transform.gameObject.GetComponent<Health>() != null)
							{
								raycastHit.transform.gameObject.GetComponent<Health>().TakeDamageWithData(hitDamage, base.gameObject);
							}
							else if (this.onHitFunctionName != "")
							{
								UnityEngine.Debug.Log("send dmg fn to: " + raycastHit.transform.gameObject.name);
								raycastHit.transform.gameObject.SendMessage(this.onHitFunctionName, hitDamage, SendMessageOptions.RequireReceiver);
							}
						}
					}
				}
				// Counted once per call, however many shoot positions fired.
				this.shotsFired++;
				this.isFiring = true;
			}
		}
		private void OnDisable()
		{
			base.CancelInvoke();
			// shotsFired is left as is here; the next StartBurstFireSequence resets it.
			this.isFiring = false;
			this.HideMuzzleFlash();
		}
		public void StartBurstFireSequence()
		{
			if (this.onBeginAttack != "")
			{
				this.PlayEffect(this.onBeginAttack);
			}
			if (this.sendFunction && this.functionOnAttack != "")
			{
				base.SendMessage(this.functionOnAttack, SendMessageOptions.DontRequireReceiver);
			}
			this.shotsFired = 0;
			// The first shot goes out 0.1 s after the burst starts.
			base.InvokeRepeating("FireOneShot", 0.1f, 0.1f);
			this.EmitNoise();
		}
		private void TK()
		{
			// A dead or disabled health module stops any attack and skips the target checks; with
			// no health module this check is skipped.
			if (this.cache.healthMod != null && (!this.cache.healthMod.alive || !this.cache.healthMod.enabled))
			{
				if (this.isFiring)
				{
					if (this.enableProceduralAnimations && this.proceduralAnimator != null)
					{
						this.proceduralAnimator.ReleaseTarget();
					}
					this.StopRangedAttack();
				}
				return;
			}
			if (this.cache.targetMod != null && this.cache.targetMod.enabled)
			{
				if (this.cache.targetMod.canRangedAttack)
				{
					// While attacking is allowed, this runs every tick. It only starts a burst
					// when none is active, but it hands the target to the animator each time.
					this.ExecuteRangedAttack();
					return;
				}
			}
			// Reached when the target module is missing or disabled or can't attack; any active
			// attack is then stopped.
			if (this.isFiring)
			{
				if (this.enableProceduralAnimations && this.proceduralAnimator != null)
				{
					this.proceduralAnimator.ReleaseTarget();
				}
				this.StopRangedAttack();
			}
		}
		public void DelayStart()
		{
			this.audioSource = base.GetComponent<AudioSource>();
			if (base.GetComponent<RangedAttackBasic>() != null)
			{
				// Turns off the basic ranged attack on the same object so that both don't fire.
				base.GetComponent<RangedAttackBasic>().enabled = false;
			}
			if (this.cache.awareMod == null)
			{
				// EmitNoise reads cache.awareMod, so noise is turned off when there is no
				// awareness module.
				this.sendNoise = false;
			}
		}
		public void SwitchWeaponToHitscan()
		{
			this.damageCollisionType = RangedAttackAdvanced.DamageCollisionType.InstantHit;
		}
		public void HideMuzzleFlash()
		{
			if (this.attachedMuzzleFlash != null)
			{
				this.attachedMuzzleFlash.SetActive(false);
			}
		}
		private void EmitNoise()
		{
			if (this.sendNoise)
			{
				// A sphere cast with zero distance gathers the colliders within noiseDistance of
				// this object.
				RaycastHit[] hits = Physics.SphereCastAll(this.cache.transform_cache.position, this.noiseDistance, this.cache.transform_cache.up, 0f);
				for (int i = 0; i < hits.Length; i++)
				{
					RaycastHit raycastHit = hits[i];
					// Only non-allied objects that have both Identity and Awareness are alerted,
					// and they receive this object's position.
					if (raycastHit.collider != null && raycastHit.collider.GetComponent<Identity>() != null && raycastHit.collider.GetComponent<Awareness>() != null && !this.cache.awareMod.IsObjectAlly(raycastHit.collider.GetComponent<Identity>().faction))
					{
						raycastHit.collider.GetComponent<Awareness>().ReceiveNoiseAlert(this.cache.transform_cache.position);
					}
				}
			}
		}
	}
}
