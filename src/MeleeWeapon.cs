using UnityEngine;
// USAGE:
// At runtime set the variable damageEnabled to true when you need the melee weapon to cause damage.

namespace AIDesigner
{
	[AddComponentMenu("AI Designer/Damage Senders/(Melee) Send Melee Damage (Lite)")]
	[RequireComponent(typeof(AttackerInfo))]
	[RequireComponent(typeof(AudioSource))]
	[RequireComponent(typeof(BoxCollider))]
		public class MeleeWeapon : Base {

		Transform mTransform;
		AudioSource aSource;
		
		[HeaderAttribute("Ignore Self (Melee Attack Setup)")]
		public GameObject self;
		
		[HeaderAttribute("On Hit Effect (on Actor)")]
		public GameObject onHitEffect;
		public AudioClip soundEffect;
		
		[HeaderAttribute("On Hit Effect (on Non-Actor)")]
		public GameObject onHitEffectNonActor;
		public AudioClip soundEffectNonActor;

		[HeaderAttribute("Send # Damage?")]
		[RangeAttribute (0, 9999)]
		public float		damage = 15.0f; //Amount of damage to send to other health components.
		
		[HeaderAttribute("Send Message Function Name (optional)")]
        public string onHitFunctionName = ""; //Send Message to other Behaviours on collision. You can choose different messages in different monsters. Don't make double damage.

		[HeaderAttribute("This is auto enabled at runtime to cause damage")]
		public bool		 		damageEnabled = false; //Send damage if enabled.

		[HeaderAttribute("Send attacker info to victim?")]
		[SerializeField] private bool				sendAttackerInfo = true; //Send the AttackerInfo component along with damage? Allows the victim to know who or what did the damage. Not always required.
		
		[HideInInspector]public string myFaction = "";
		
		void Start() {
			mTransform = transform;
			aSource = GetComponent<AudioSource>();
			// The collider is forced to be a trigger so that OnTriggerEnter fires on contact.
			if (GetComponent<BoxCollider>()) GetComponent<BoxCollider>().isTrigger = true;
		}
		
		public void OnHealthDeath() {
			damageEnabled = false;
		}
		
		public virtual void OnTriggerEnter(Collider other) {
			// A weapon with no parent stops dealing damage, and damageEnabled stays false until
			// something sets it again.
			if(mTransform.parent == null) {
				damageEnabled = false;
			}
			// Hits on trigger colliders are ignored, so only solid colliders take damage.
			if(damageEnabled && !other.isTrigger) {
				if(other.gameObject != self) {
					bool isEnemy = true;
					//Do not hurt those of similar faction.
					if(other.gameObject.GetComponent<Identity>() != null) {
						if(other.gameObject.GetComponent<Identity>().faction == myFaction) isEnemy = false;
					}
					// An InstantKillHitArea always deals 9999 instead of the damage field. Health
					// is looked up on parents as well, and without it the message is sent only if
					// a function name is set.
					if(isEnemy && other.gameObject.GetComponent<InstantKillHitArea>() != null) {
						if (other != null && other.gameObject != null) {
							if (other.gameObject.GetComponentInParent<Health>() != null) {
								if(sendAttackerInfo && GetComponent<AttackerInfo>() != null && GetComponent<AttackerInfo>().attacker != null) other.gameObject.GetComponentInParent<Health>().TakeDamageWithData(9999,GetComponent<AttackerInfo>().attacker);
								else other.gameObject.GetComponentInParent<Health>().TakeDamage(9999);
								PlayHitEffect();
							} else if(onHitFunctionName != "") {
								PlayHitEffect();
								other.gameObject.SendMessage(onHitFunctionName,damage,SendMessageOptions.DontRequireReceiver);
							} else PlayNonActorHitEffect();
						}
					}else if(isEnemy) {
						// Ordinary hits look for Health only on the struck object, not on its
						// parents.
						if(other.gameObject.GetComponent<Health>() != null) {
							if(sendAttackerInfo && GetComponent<AttackerInfo>() != null && GetComponent<AttackerInfo>().attacker != null) other.gameObject.GetComponent<Health>().TakeDamageWithData(damage,GetComponent<AttackerInfo>().attacker);
							else other.gameObject.GetComponent<Health>().TakeDamage(damage);
							// The message is sent in addition to TakeDamage, so a receiver that
							// also applies damage doubles it.
							if(onHitFunctionName != "")other.gameObject.SendMessage(onHitFunctionName,damage,SendMessageOptions.DontRequireReceiver);
							PlayHitEffect();
						}else PlayNonActorHitEffect();
					}
				}
			}
		}
		
		void PlayHitEffect() {
			if (onHitEffect != null && mTransform != null )
			{
				Instantiate (onHitEffect, mTransform.position, mTransform.rotation );
			}
			if (aSource != null && soundEffect != null) {
				// Replacing the clip and calling Play restarts the source, which cuts off a sound
				// still playing from an earlier hit.
				aSource.clip = soundEffect;
				aSource.Play();
			}
		}
		
		void PlayNonActorHitEffect() {
			if (onHitEffectNonActor != null && mTransform != null )
			{
				Instantiate (onHitEffectNonActor, mTransform.position, mTransform.rotation );
			}
			if (aSource != null && soundEffectNonActor != null) {
				aSource.clip = soundEffectNonActor;
				aSource.Play();
			}
		}
	}
}
