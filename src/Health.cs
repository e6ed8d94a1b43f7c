/*
 * Tracks an object's health, shields and armor. Damage drains shields first, and only the
 * overflow, reduced by armor, reaches health. Both values regenerate on repeating timers, and at
 * zero health the object either dies or revives on a random roll. OnEnable waits one second before
 * DelayStart schedules regeneration and a CheckHealth poll every 0.1 seconds. Start records the
 * inspector health and shields as the maxima that regen, heals, revive and the percentage use.
 * Events go out by SendMessage to string-named methods on the same object and as effects played
 * through the PerformanceCache's ebx; each is skipped when its name is empty.
 */
using UnityEngine;
using System;

namespace AIDesigner
{
	/// <summary>
	/// Start reads this cache once, and PlayParticleEffect and TakeDamageWithData then use it
	/// without checking it for null.
	/// </summary>
	[RequireComponent(typeof(PerformanceCache))]
	[AddComponentMenu("AI Designer/Health/Add Health Manager")]
	public class Health : Base 
	{
		[RangeAttribute(0, 9999)]
		public float health = 100f;

		[Header("Armor (deducted from damage). Can be set realtime")]
		[RangeAttribute(0, 9999)] public float armor = 0;

		[Header("Set Shields")]
		public bool shieldsOff = false;
		public float shields = 0f;
		/// <summary>
		/// Set in Start and by SetNewShield; it caps RegenShield, HealShield and the value Revive
		/// restores.
		/// </summary>
		private float maxShields;

		[RangeAttribute(0, 9999)]
		[Header("Health Regen Rate / second. 0 = turn off")]
		public float healthRegenRate;

		[Header("Shields Regen Rate / second. 0 = turn off")]
		public float shieldRegenRate;
		/// <summary>
		/// Set in Start and by SetNewHealth; it caps regen and heals and is the divisor in
		/// GetHealthPercentage.
		/// </summary>
		private float maxHealth;

		[Header("Can receive dmg?")]
		public bool godMode = false;

		/// <summary>
		/// While this is zero, the revive roll in TakeDamage never succeeds.
		/// </summary>
		private float revivalChance;
		private bool debugLog;
		[Header("Custom Unity SendMessage()-Leave any blank = not using)")]
		public CustomScriptEvents customScriptEvents;

		[Serializable]
		public struct CustomScriptEvents
		{
			public string functionOnHit;
			public string functionOnDamageTaken;
			public string functionOnDamageAvoided;
			public string functionOnDamageShield;
			public string functionOnDeath;
			public string functionOnRevive;
			public string functionOnSetNewHealthRegen;
			public string functionOnHealShield;
			public string functionOnHealHealth;
			public string functionOnSetNewShield;
			public string functionOnSetNewHealth;
			public string functionOnSetNewArmor;
			public string functionOnShieldRegen;
			public string functionOnHealthRegen;

			/// <summary>
			/// Every name starts empty, which the send helpers treat as "no message".
			/// </summary>
			public CustomScriptEvents(string c)
			{
				functionOnHit = "";
				functionOnDamageTaken = "";
				functionOnDamageAvoided = "";
				functionOnDamageShield = "";
				functionOnDeath = "";
				functionOnRevive = "";
				functionOnSetNewHealthRegen = "";
				functionOnHealShield = "";
				functionOnHealHealth = "";
				functionOnSetNewShield = "";
				functionOnSetNewHealth = "";
				functionOnSetNewArmor = "";
				functionOnShieldRegen = "";
				functionOnHealthRegen = "";
			}
		}

		[Header("Replace this component entirely? (Override ALL)")]
		public bool useCustomHealthCode = false;

		[Header("{ EFFECTS-BUILDER INTEGRATION }")]
		public string effectOnDeath = "";
		public string effectOnHit = "";
		public string effectOnRevive = "";
		public string effectOnDamageAvoided = "";
		public string effectOnHealthRegen = "";
		public string effectOnShieldRegen = "";

		// LAST ATTACKER
		[Header("ON HIT: Rotate towards last attacker?")]
		public bool onHitLookAtAttacker = true;
		[Header("--- LAST ATTACKER DATA ---")]
		public GameObject lastAttacker;
		public string lastAttackerFaction;
		public float lastDamage;
		public bool isTakingDamage;

		// CODING-ONLY
		public string myDamageFunctionName = "";

		[Header("--- RUNTIME DEBUG USE ---")]
		public bool alive = true;

		private PerformanceCache cache;

		/// <summary>
		/// Runs on the 0.1-second poll. On death, CancelInvoke stops every pending invoke on this
		/// component, including regen, this poll and ResetIsTakingDamage, so the death message
		/// fires once per DelayStart.
		/// </summary>
		public void CheckHealth()
		{
			if(health <= 0)
			{
				alive = false;
				CancelInvoke();

				SendMessageToAll(customScriptEvents.functionOnDeath);
				if(effectOnDeath != ""){ PlayParticleEffect(effectOnDeath); }
			}
		}

		public void DelayStart()
		{
			// With custom health code, regen is not scheduled, but the death poll below still is.
			if(!useCustomHealthCode)
			{
				if(healthRegenRate != 0)
				{
					InvokeRepeating("RegenHealth", 1, 1);
				}

				if(shieldRegenRate != 0)
				{
					InvokeRepeating("RegenShield", 1, 1);
				}
			}

			InvokeRepeating("CheckHealth", 0.1f, 0.1f);
		}

		public void RegenShield()
		{
			if(shieldRegenRate > 0)
			{
				// The effect and message fire every tick while the rate is positive, even when
				// shields are full or the object is dead.
				PlayParticleEffect(effectOnShieldRegen);
				SendMessageToAll(customScriptEvents.functionOnShieldRegen);
				if(alive && !shieldsOff && shields < maxShields){ shields += shieldRegenRate; }
				// Clamps overshoot: with max 50, shields 45 and rate 10, the tick gives 55, which
				// becomes 50.
				if(shields > maxShields) { shields = maxShields; }
			}
		}

		// // // //
		// Set New Shield
		// // // //
		public void SetNewShield(float newShield)
		{
			shields = newShield;
			maxShields = newShield;
			CallCustomFunction(customScriptEvents.functionOnSetNewShield, newShield);
		}

		// // // //
		// Set New Health
		// // // //
		public void SetNewHealth(float newHealth)
		{
			health = newHealth;
			maxHealth = newHealth;
			// Marks the object alive even if newHealth is zero or less.
			alive = true;
			CallCustomFunction(customScriptEvents.functionOnSetNewHealth, newHealth);
		}

		// // // //
		// Set New Armor
		// // // //
		public void SetNewArmor(float newArmor)
		{
			armor = newArmor;
			CallCustomFunction(customScriptEvents.functionOnSetNewArmor, newArmor);
		}

		public void Damage(float hitPoints)
		{
			// Clearing the attacker means a kill through this path writes no kill log.
			lastAttacker = null; lastAttackerFaction = "";
			TakeDamage(hitPoints);
		}

		// // // //
		// Revive
		// // // //
		public void Revive()
		{
			health = maxHealth;
			shields = maxShields;
			alive = true;
			// Cancelling first keeps DelayStart from stacking a second set of repeating invokes.
			CancelInvoke("CheckHealth");
			CancelInvoke("RegenHealth");
			CancelInvoke("RegenShield");
			DelayStart();
			PlayParticleEffect(effectOnRevive);
			SendMessageToAll(customScriptEvents.functionOnRevive);
		}

		public void SetNewHealthRegen(float newHealthRegen)
		{
			CallCustomFunction(customScriptEvents.functionOnSetNewHealthRegen, newHealthRegen);
			CancelInvoke("RegenHealth");
			healthRegenRate = newHealthRegen;
			// Rescheduling happens even at rate 0; RegenHealth then does nothing because it
			// requires a positive rate. Kill relies on this.
			InvokeRepeating("RegenHealth", 1f, 1f);
		}

		public void Kill()
		{
			SetNewHealthRegen(0);
			alive = false;
			// No death message is sent here; the next CheckHealth poll sends it if the poll is
			// still scheduled.
			health = 0;
		}

		public void RegenHealth()
		{
			if(healthRegenRate > 0 && alive && health < maxHealth)
			{
				PlayParticleEffect(effectOnHealthRegen);
				SendMessageToAll(customScriptEvents.functionOnHealthRegen);
				// Clamp example: with max 100, health 95 and rate 10, health becomes 100 rather
				// than 105.
				if((health + healthRegenRate) > maxHealth) { health = maxHealth; }
				else { health += healthRegenRate; }
			}
		}

		// // // //
		// CALL LOCATION: <Object> when they take damage
		// // // //
		public virtual void TakeDamage(float damage)
		{
			if (alive && !godMode)
			{
				float damageAfterArmor = 0.0f;
				PlayParticleEffect(effectOnHit);
				CallCustomFunction(customScriptEvents.functionOnHit, damage);
				if(shields > 0)
				{
					// Shields absorb the whole hit first. If they hold, damageAfterArmor stays 0,
					// so lastDamage is 0 and the damage-taken message is skipped.
					shields -= damage;
					if(shields <= 0)
					{
						// Armor applies only to the overflow. With shields 10, damage 25 and armor
						// 5, shields reach -15, the overflow is 15 and health loses 10.
						damage = shields * -1;
						damageAfterArmor = damage - armor;
						if(damageAfterArmor > 0) { health -= damageAfterArmor; }
						else { CallCustomFunction(customScriptEvents.functionOnDamageShield, damage); }
						shields = 0;
					}
				}
				else
				{
					damageAfterArmor = damage - armor;
					if(damageAfterArmor > 0) { health -= damageAfterArmor; }
					else if (damageAfterArmor == 0) 
					{
						PlayParticleEffect(effectOnDamageAvoided);
						CallCustomFunction(customScriptEvents.functionOnDamageAvoided, damage);
					}
				}

				// USE CACHE
				lastDamage = damageAfterArmor;
				if(damageAfterArmor > 0) { CallCustomFunction(customScriptEvents.functionOnDamageTaken, damageAfterArmor); }
				isTakingDamage = true;
				CancelInvoke("ResetIsTakingDamage");
				// Each hit restarts the two-second window during which AmITakingDamage reports
				// true.
				Invoke("ResetIsTakingDamage", 2);

				if(health <= 0)
				{
					// The integer overload returns 0 to 100 inclusive. A chance of 30 revives on
					// any roll from 30 to 100.
					float roll = UnityEngine.Random.Range(0, 101);
					// Can revive, roll success
					if(revivalChance != 0 && revivalChance <= roll)
					{
						Revive();
					}
					else
					{
						if (debugLog && lastAttacker != null)
						{
							Utils.Log("[" + gameObject.name + "] was killed by [" + lastAttacker.name + "] (Team Tag: " + lastAttackerFaction + ")");
						}

						alive = false;
					}
				}
			}
		}

		private void CallCustomFunction(string functionName, float val)
		{
			if(functionName != "")
			{
				// RequireReceiver makes Unity log an error when no component on the object has the
				// named method.
				SendMessage(functionName, val, SendMessageOptions.RequireReceiver);
			}
		}

		public float GetHealth()
		{
			return health;
		}

		// // // //
		// Heal Health
		// // // //
		public void HealHealth(float amount)
		{
			float f = health;
			// Dead objects cannot be healed; the result is capped at maxHealth.
			if(alive)
			{
				f += amount;
				if(f > maxHealth) { f = maxHealth; }
				health = f;
				CallCustomFunction(customScriptEvents.functionOnHealHealth, amount);
			}
		}

		// // // //
		// HealShield
		// // // //
		public void HealShield(float amount)
		{
			float f = shields;
			if(alive)
			{
				f += amount;
				// Capped at maxShields, so healing cannot push shields above the last value set by
				// Start or SetNewShield.
				if(f > maxShields) { f = maxShields; }
				shields = f;
				CallCustomFunction(customScriptEvents.functionOnHealShield, amount);
			}
		}

		public GameObject GetLastAttacker()
		{
			return lastAttacker;
		}

		private void OnEnable()
		{
			Invoke("DelayStart", 1f);
		}

		private void OnDisable() { CancelInvoke(); }

		// // // //
		// CALL LOCATION: <Object> whenever they take damage
		// // // //
		public virtual void TakeDamageWithData(float damage, GameObject lastAttacker)
		{
			this.lastAttacker = lastAttacker;
			// If the new attacker has no Identity, the previous attacker's faction is left in
			// place.
			if(lastAttacker != null && lastAttacker.GetComponent<Identity>() != null){ lastAttackerFaction = lastAttacker.GetComponent<Identity>().faction; }

			if(useCustomHealthCode && myDamageFunctionName != "")
			{
				SendMessage(myDamageFunctionName, damage, SendMessageOptions.RequireReceiver);
			}
			else
			{
				TakeDamage(damage);
			}

			if(onHitLookAtAttacker)
			{
				// Faces the attacker when one is given; otherwise, with no current target, it
				// turns toward a point two units behind.
				if (cache.moveMod != null && lastAttacker != null)
				{
					cache.moveMod.RotateTo(lastAttacker.transform.position);
				}
				else if(cache.moveMod != null && cache.targetMod != null && cache.targetMod.currentTarget == null)
				{
					// Turn around if no target
					cache.moveMod.RotateTo(cache.transform_cache.position + (-cache.transform_cache.forward*2));
				}
			}
		}

		// // // //
		// GetHealthPercentage
		// // // //
		public float GetHealthPercentage()
		{
			// Example: health 30 of 120 gives 25. A negative health is reported as 0.
			float f = (health/maxHealth) * 100;
			if(f < 0) { return 0; }
			else { return Mathf.Round(f); }
		}

		// // // //
		// Alive check
		// // // //
		public bool AmIAlive()
		{
			return alive;
		}

		// // // //
		// Taking damage check
		// // // //
		public bool AmITakingDamage()
		{
			return isTakingDamage;
		}

		public void ResetIsTakingDamage()
		{
			isTakingDamage = false;
		}

		private void Start()
		{
			// These inspector values become the maxima; DelayStart's one-second delay lets Start
			// run before any regen tick.
			maxHealth = health;
			maxShields = shields;
			cache = GetComponent<PerformanceCache>();
		}

		// // // //
		// Get Armor
		// // // //
		public float GetArmor()
		{
			return armor;
		}

		private void PlayParticleEffect(string effect)
		{
			// Plays nothing when the cache has no ebx or the effect name is empty.
			if(cache.ebx != null && effect != "")
			{
				cache.ebx.Play(effect);
			}
		}

		private void SendMessageToAll(string functionName)
		{
			if(functionName != "")
			{
				SendMessage(functionName, SendMessageOptions.RequireReceiver);
			}
		}
	}
}
