using UnityEngine;

namespace AIDesigner
{
	/// <summary>
	/// Melee Attack Basic Controller v1.0.
	/// 
	/// This component is attached to a character such as an enemy to give it
	/// the capability of performing a melee attack. While the character's
	/// target module reports that a melee attack is possible, the attached
	/// melee weapons get their damage enabled and attacks are repeated at a
	/// fixed interval.
	/// </summary>
	[RequireComponent(typeof(TargetController))]
	[RequireComponent(typeof(PerformanceCache))]
	[AddComponentMenu("AI Designer/Combat Controllers/Melee Attack Basic Controller")]
	public class MeleeAttackBasic : Base
	{		
		// Performance Cache
		private PerformanceCache _perfCache;
		
		/// <summary>
		/// This is the model with the melee weapon attached, if your character
		/// has one, e.g. if your character has a sword in his hands, insert
		/// their model with the sword attached here.
		/// </summary>
		[Header ("CURRENT ATTACHED WEAPON")]
		public GameObject meleeWeaponModel;
		
		// This is the melee weapon component of the melee weaponModel
		// used to check if the weapon has damage enabled and to set its
		// faction.
		private MeleeWeapon _meleeWeapon;
		
		/// <summary>
		/// This is the 2nd model with the melee weapon attached, for
		/// dual-wielders.
		/// </summary>
		[Header ("SECOND WEAPON? (DUAL-WIELD)")]
		public GameObject meleeWeaponModel2;
		
		private MeleeWeapon _meleeWeapon2;
		
		/// <summary>
		/// The name of the effect that is played through the effect builder
		/// each time a melee attack is performed. Leave empty to play none.
		/// </summary>
		[Header ("ANIMATIONS & EFFECTS")]
		public string effectBuilderName = "";
		
		/// <summary>
		/// The time it takes for each melee attack. This determines the time
		/// between hits, or merely just how many times you hit.
		/// </summary>
		[Range (0, 10.0f)]
		[Header ("ATTACK STATS")]
		public float timeBetweenAttacks = 1.2f;
		
		/// <summary>
		/// This is the time it takes after the attack begins for when the
		/// damage is enabled. This should be the same time it takes for the
		/// melee sword to hit the target, and is useful to fit certain
		/// special animations.
		/// </summary>
		[Header ("DELAY DAMAGE TIME (e.g. wait animation)")]
		public float delayTime = 0.5f;
		
		// Do not allow the system to run the melee attack unnecessarily, we
		// only want to run the system when it is necessary.
		private bool _ignoreSystem;
				
		/// <summary>
		/// If you want, you can send a message to the components of this
		/// character on every attack. The function name given here is
		/// called through SendMessage.
		/// </summary>
		[Header ("Custom Scripting (Send Message)")]
		public bool sendFunction = false;
		public string functionOnAttack = "";
		
		// Get the attached melee weapon
		public void UpdateAllWeapons ()
		{
			if (meleeWeaponModel)
			{
				_meleeWeapon = meleeWeaponModel.GetComponent<MeleeWeapon>();
			}
			
			if (meleeWeaponModel2)
			{
				_meleeWeapon2 = meleeWeaponModel2.GetComponent<MeleeWeapon>();
			}
		}
		
		// Look for the weapon model, and get its faction ID; in case we are
		// a dual wielder we need to get the second weapon ID too. If we are
		// missing a weapon, give us a warning.
		private void Start ()
		{
			// Get the performance cache for fast and efficient commonly used
			// methods
			_perfCache = GetComponent<PerformanceCache>();
			
			// Check to see if we have the melee weapon model set first.
			if (meleeWeaponModel)
			{
				// Get the melee weapon component of the melee weaponModel
				_meleeWeapon = meleeWeaponModel.GetComponent<MeleeWeapon>();
				
				// If we do not have a melee weapon component, this is a
				// problem, because you attached a model without a melee
				// weapon, so give a warning.
				if (!_meleeWeapon)
				{
					// The TK loop is not started in this case, so no attacks are ever scheduled.
					Utils.LogWarning("MeleeAttack", "Your attached melee weapon model does not have a MELEE WEAPON component! Melee attacks will not work!");
				}
			}
			else
			{
				// You do not have a melee weapon model attached, this is okay
				// anyway but give a warning message to those users who
				// forgot.
				Utils.LogWarning("MeleeAttack", "Your AI model '" + gameObject.name + "' does not have a Melee weapon! Please insert attached melee model into Melee Attack component. You may also disable or delete this component if you don't want melee attack.");
			}
			
			// If we do have a 'melee weapon model' and our melee weapon model
			// has a 'melee weapon component', then start our attack loop.
			if (meleeWeaponModel && _meleeWeapon)
			{
				// Set the faction of the melee component to the current
				// character's faction.
				if (_perfCache.id)
				{
					// The faction is only copied when an identity exists. Otherwise the weapon
					// keeps whatever faction it already had.
					_meleeWeapon.myFaction = _perfCache.id.faction;
				}
				
				// Invoke the component here and run it as usual.
				InvokeRepeating ("TK", 0.1f, 0.1f);
			}
			
			// If we have a second attached weapon, get its melee weapon as
			// well
			if (meleeWeaponModel2)
			{
				// The attack loop depends only on the first weapon. A second weapon just has its
				// damage toggled along with the first one.
				_meleeWeapon2 = meleeWeaponModel2.GetComponent<MeleeWeapon>();
			}
			
			// If we have a second melee weapon model set, and it does have a
			// melee weapon component, AND we have a valid ID component
			// to get the faction, set the faction the same as the melee
			// weapon
			if (meleeWeaponModel2 && _meleeWeapon2 && _perfCache.id)
			{
				_meleeWeapon2.myFaction = _perfCache.id.faction;
			}
		}		

		/// <summary>
		/// Every tick, check to make sure everything is available, like the
		/// meleeWeaponModel, the targetable. When targets can be attacked,
		/// weapons are enabled.
		/// </summary>
		private void TK ()
		{
			// If we have a targetable and the targetable can be attacked, and
			// we have not started our attack states, then we should start our
			// attack state functions.
			if (_perfCache.targetMod && _perfCache.targetMod.canMeleeAttack && !_ignoreSystem)
			{
				// Marks the attack state as started, so the 0.1 s tick sets up the delayed enable
				// and the repeating attack once per stretch of canMeleeAttack rather than on every
				// tick.
				_ignoreSystem = true;
				
				if (delayTime == 0)
				{
					EnableMeleeWeaponDamage ();
				}
				else
				{
					// With a non-zero delay, damage switches on only after delayTime. Attacks may
					// already be swinging before then if timeBetweenAttacks is shorter.
					Invoke ("EnableMeleeWeaponDamage", delayTime);
				}
					
				// The first attack comes one full interval after melee becomes possible, not
				// immediately.
				InvokeRepeating("DoMeleeAttack", timeBetweenAttacks, timeBetweenAttacks);
			}
			
			// If we have a targetable and the targetable cannot be attacked,
			// and we have already started our attack state functions, then we
			// should stop the melee attack and reset the ignore system boolean
			else if (_perfCache.targetMod && !_perfCache.targetMod.canMeleeAttack && _ignoreSystem)
			{
				// Clearing the flag lets the next stretch of canMeleeAttack start a fresh
				// schedule.
				_ignoreSystem = false;
				
				DisableMeleeWeaponDamage ();
				
				// A still-pending delayed enable is cancelled too. Otherwise it could switch
				// damage back on after the target went out of reach.
				CancelInvoke("EnableMeleeWeaponDamage");
				CancelInvoke("DoMeleeAttack");
			}
			
			// If we do not have a target, don't even bother doing the attack.
			// We need to at least cancel out the function
			else if (!_perfCache.targetMod || !_perfCache.targetMod.enabled)
			{
				// This branch only stops the repeating attack. Damage and _ignoreSystem stay as
				// they were.
				CancelInvoke("DoMeleeAttack");
			}
		}
		
		/// <summary>
		/// Enables the melee weapon damage. What actually occurs here depends
		/// on your setup in the weapon model. This is useful to call when you
		/// are setting up animation events, which will delay the damage so it
		/// looks like the character is swinging.
		/// </summary>
		public void EnableMeleeWeaponDamage ()
		{
			// Activate the melee weapon's damage, which will allow it to
			// process damage to anything it contacts
			if (_meleeWeapon)
			{
				_meleeWeapon.damageEnabled = true;
			}
			
			// If we have a secondary weapon, also enable its damage
			if (_meleeWeapon2)
			{
				_meleeWeapon2.damageEnabled = true;
			}
		}
		
		/// <summary>
		/// Disables the melee weapon damage. What actually occurs here depends
		/// on the setup in the weapon model. This will stop the melee weapon
		/// from damaging anything, and is useful if you are creating an
		/// animation event that places a delay in the damage of the melee
		/// attack.
		/// </summary>
		public void DisableMeleeWeaponDamage ()
		{
			// Disable the melee weapon's damaging capabilities
			if (_meleeWeapon)
			{
				_meleeWeapon.damageEnabled = false;
			}
			
			// If we have a secondary weapon, also disable its damage
			if (_meleeWeapon2)
			{
				_meleeWeapon2.damageEnabled = false;
			}
		}
		
		/// <summary>
		/// Performs a single melee attack: plays the configured effect and,
		/// if enabled, sends the configured function as a message to this
		/// character.
		/// </summary>
		public void DoMeleeAttack ()
		{
			// This is the effects builder portion of the melee attack. At this
			// point in the melee attack we should play the effect.
			if (effectBuilderName != "")
			{
				_perfCache.ebx.Play (effectBuilderName);
			}
			
			// If you want, you can send a message with the name given in
			// functionOnAttack to the components of this character.
			if (sendFunction)
			{
				if (functionOnAttack != "")
				{
					// SendMessage without options requires a receiver, so Unity logs an error when
					// no component on this object has the named method.
					SendMessage(functionOnAttack);
				}
			}
		}
    }
}
