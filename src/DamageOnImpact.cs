using UnityEngine;


namespace AIDesigner
{
/// <summary>
/// Projectile hit handler. On the first non-trigger collider it damages a Health or sends a
/// message, plays effects, and is then pooled or destroyed.
/// </summary>
[AddComponentMenu("AI Designer/Damage Senders/(Ranged) Send Damage on Impact (Lite)")]
public class DamageOnImpact : Base
{
	
	
	private ObjectPool objectPool;
	private UnityEngine.Transform myTransform;
	private UnityEngine.AudioSource audioSource;
	
	[Range(0f,9999f)]
	[Header("Send # Damage?")]
	public float damage = 15f;
	[Range(0f,15f)]
	public float secondsToSelfDestruct = 5f;
	
	[Header("Destroy self on collision?")]
	public bool destroyOnImpact = false;
	[Header("Auto-Destroy self after time?")]
	public bool autoDestroy = false;
	[Header("Send Message Function Name (optional)")]
	public string onHitFunctionName = "";
	[Header("Send attacker info to victim?")] 
	[SerializeField] 
	private bool sendAttackerInfo = true;
	
	
	[Header("On Hit Effect (on Actor)")]
	public GameObject onHitEffect;
	public AudioClip soundEffect;
	
	[Header("On Hit Effect (on Non-Actor)")] // Like on a wall, etc.
	public GameObject onHitEffectNonActor;
	public AudioClip soundEffectNonActor;
	
	[Header("Emit Noise on Impact? (Requires Noise Emitter)")]
	public bool emitNoiseOnImpact = false;
	
	private AttackerInfo attackerInfo;
	
	private void Start()
	{
		myTransform = transform;
		attackerInfo = GetComponent<AttackerInfo>(); // Grab reference to any attached attacker info.
		if(autoDestroy){
			// Invoke resolves the method by name when the delay elapses, so renaming ReturnToPool
			// breaks this silently.
			Invoke("ReturnToPool", secondsToSelfDestruct); // Self destruct after time...
		}
		audioSource = GetComponent<AudioSource>();
		FindObjectPool();
	}
	
	private void OnEnable()
	{
		// On the first activation OnEnable runs before Start, and myTransform is still null then.
		// Start schedules the timer instead, so it is never scheduled twice.
		if(autoDestroy && myTransform!=null){ // Taken from the pool again: Start ran on the first use only...
			Invoke("ReturnToPool", secondsToSelfDestruct); // Self destruct after time...
		}
	}
	
	private void FindObjectPool()
	{
		// Found by exact object name. Without an object called "Object Pool", projectiles are
		// destroyed instead of being reused.
		GameObject poolObject = GameObject.Find("Object Pool");
		if(poolObject != null){
			objectPool = poolObject.GetComponent<ObjectPool>();
		} else {
			objectPool = null;
		}
	}
	
	public virtual void OnTriggerEnter( Collider other)
	{
		// This is a hit detection script. You can duplicate and rename this script to make a more complex hit detection script.
		if(!other.isTrigger)
		{
			// Trigger colliders never count as hits. InstantKillHitArea is read from the collider
			// itself, but Health is taken from its parents, so a head collider on a child object
			// damages the body above it.
			if(other.gameObject.GetComponent<InstantKillHitArea>() != null) { // If our hit was an instant-kill area (headshot bonus)...
				
				if((other!=null) && (other.gameObject!=null)){ // Null checks.
					Health health = other.gameObject.GetComponentInParent<Health>(); // Grab Health component.
					if (health != null && health.enabled) // If we have a health component...
					{
						if(sendAttackerInfo && attackerInfo!=null && attackerInfo.attacker!=null){
							health.TakeDamageWithData(9999f,attackerInfo.attacker); // Instantly kill (for head shot)....
						} else {
							health.TakeDamage(9999f); // Instantly kill (for head shot)....
						} 
						
						ActorHitEffects(); // Actor Hit VFX, etc.
					}
					else if(onHitFunctionName != "") // Else, if no health component, and we have message function name to send message to...
					{
						other.gameObject.SendMessage(onHitFunctionName, 9999f, SendMessageOptions.DontRequireReceiver); // Send message on collider with 9999 damage value.
						ActorHitEffects();
					}
					else
					{
						NonActorHitEffects(); // Non-Actor Hit VFX, etc.
					}
				}
			} else if(other.gameObject.GetComponent<Health>() != null) // Else, if no headshot bonus...
			{
				//Send Health System Damage...
				if(sendAttackerInfo && attackerInfo!=null && attackerInfo.attacker!=null){
					// This branch needs Health on the collider's own object. A child collider
					// whose Health sits on a parent falls through to the message branch.
					other.gameObject.GetComponent<Health>().TakeDamageWithData(damage,attackerInfo.attacker);
				} else {
					other.gameObject.GetComponent<Health>().TakeDamage(damage);
				}	
				
				ActorHitEffects();
			}
			else if(onHitFunctionName != "") // Else, no health component, and we have message function name to send message to...
			{
				// This branch plays no hit effects.
				other.gameObject.SendMessage(onHitFunctionName, damage, SendMessageOptions.DontRequireReceiver); // Send message named: onHitFunctionName.
			}
			else
			{
				NonActorHitEffects(); // Non-Actor Hit VFX, etc.
			}
			
			// Applies after every branch, including a plain wall hit.
			if(destroyOnImpact) // If we want to destroy self on impact...
			{
				ReturnToPool(); // Destroy this projectile.
			}
		}
	}
	
	private void ActorHitEffects() // Instantiate selected effect and play sound at the position and rotation of our transform... Play noise if available...
	{
		if(onHitEffect!=null && myTransform!=null && onHitEffect!=null){ // Null checks.
			Instantiate(onHitEffect, myTransform.position, myTransform.rotation);
		}
		
		if(soundEffect!=null && myTransform!=null && audioSource!=null && soundEffect!=null){ // Null checks.
			audioSource.clip = soundEffect;
			if(destroyOnImpact){ // This projectile is gone this frame: play the sound where it hit, so it is not cut off.
				AudioSource.PlayClipAtPoint(soundEffect, myTransform.position, audioSource.volume);
			} else {
				audioSource.Play();
			}
		}
		
		if(emitNoiseOnImpact && GetComponent<NoiseEmitter>()!=null){ // If the option is checked & we have this component...
			GetComponent<NoiseEmitter>().EmitNoise(); // Activate one-shot noise (if available in that prefab).	
		}
	}
	
	private void NonActorHitEffects() // Instantiate selected effect and play sound at the position and rotation of our transform... Play noise if available...
	{
		if(onHitEffectNonActor!=null && myTransform!=null && onHitEffectNonActor!=null){ // Null checks.
			Instantiate(onHitEffectNonActor, myTransform.position, myTransform.rotation);
		}
		
		if(soundEffectNonActor!=null && myTransform!=null && audioSource!=null && soundEffectNonActor!=null){ // Null checks.
			audioSource.clip = soundEffectNonActor;
			if(destroyOnImpact){ // This projectile is gone this frame: play the sound where it hit, so it is not cut off.
				AudioSource.PlayClipAtPoint(soundEffectNonActor, myTransform.position, audioSource.volume);
			} else {
				audioSource.Play();
			}
		}
		
		if(emitNoiseOnImpact && GetComponent<NoiseEmitter>()!=null){ // If the option is checked & we have this component...
			GetComponent<NoiseEmitter>().EmitNoise(); // Activate one-shot noise (if available in that prefab).	
		}
	}
	
	public void ReturnToPool()
	{
		// Clears the pending self-destruct, so an object already returned is not returned a second
		// time after being reused from the pool.
		CancelInvoke(); // Self-Destruct - Cancel all Invoke.
		if(objectPool!=null){ // If we're using a pool, return pooled object. Else, Just destroy...
			objectPool.GetComponent<ObjectPool>().ReturnObject(gameObject);
		} else {
			Destroy(gameObject);
		}
	}
}
}
