using UnityEngine;

namespace AIDesigner {
	/// <summary>
	/// THE AMAZING FOOTSTEP MANAGER!!!
	/// This script comes with the footstep manager default object.
	/// It'll allow you to have variable speed footsteps and sequenced (in order) or random (not in order) audio play.
	/// </summary>
	[AddComponentMenu("AI Designer/Footstep Manager/Add Footstep Manager")]
	[RequireComponent(typeof(PerformanceCache))]
	public class FootstepManager : Base {
		[System.Serializable]
		public struct PlaySpeedRules {
			[Header("IF Movement Speed is Between:")]			
			public float minSpeed;
			
			public float maxSpeed;
			[Header("THEN Play Audio at Interval (low=faster):")]
			
			public float footStepInterval;

			public PlaySpeedRules(int i){
				minSpeed = 0.0f;
				maxSpeed = 0.0f;
				footStepInterval = 0.5f;
			}
		}
		
		private PerformanceCache cache;
		
		[Header("Spatial Blend (2D --------- 3D)")]
		[Range(0.0f, 1.0f)]
		public float spatialBlend = 1.0f;

		[Header("Insert Footstep Sounds (random play)")]
		public AudioClip[] defaultFootstepClips;
		public enum AudioPlayType
		{
			Sequence
			, Random
		}
		[Header("Base Volume")]
		
		[Range(0.0f, 1.0f)]
		public float baseVolume = 0.8f;
		[Header("Order of Audio Play")]
		
		public AudioPlayType playMode;
		/// <summary>
		/// Index of the next clip in Sequence mode; it wraps back to 0.
		/// </summary>
		private int thisTrack;
		[Header("{ EFFECTS-BUILDER INTEGRATION }")]

		public string onStepPlayEffectName = "";
		
		[Header("How often to play footsteps?")]
		public PlaySpeedRules[] playSpeedRules;
		
		private float customPlayIntervall = 0.5f;
		private AudioSource thisSource;
		private AudioClip _clip;
		private bool hasStartedPlaying = false;
		private bool customPlayActive = false;//if a custom intervall is set, then dont update based on movement speed but keep playing
		
		private void Start()
		{
			
			cache = GetComponent<PerformanceCache>();
			thisSource = gameObject.AddComponent<AudioSource>();
			// With no rules, FixedUpdate stops, so the footstep chain never starts by itself.
			if (playSpeedRules == null || playSpeedRules.Length == 0)
			{
				Utils.LogWarning("Footstep Manager",
					"You have no Play Speed Rules set up! Disabling footsteps...");
				enabled = false;
			}
			thisSource.volume = baseVolume;
			thisSource.spatialBlend = spatialBlend;
		}
		private void FixedUpdate()
		{
			// hasStartedPlaying lets only one chain start; PlayFootstep then reschedules itself
			// and clears the flag when movement stops, so this can start it again.
			if (cache.moveMod != null && cache.awareMod != null && (!hasStartedPlaying && cache.moveMod.isMoving && !cache.awareMod.isInAir))
			{
				hasStartedPlaying = true;
				
				// The first step plays after one interval, not at once.
				Invoke("PlayFootstep", GetIntervall());
				return;
			}
		}//end fixed update void
		/// <summary>
		/// Plays a footstep clip immediately.
		/// Use this if you're calling this method from an animation event.
		/// </summary>
		public void PlayFootstep()
		{
			if (onStepPlayEffectName != ""){cache.ebx.Play(onStepPlayEffectName);}
			// With no clips, the effect still plays and the chain still reschedules.
			if (defaultFootstepClips.Length > 0){
				
				if (playMode == AudioPlayType.Sequence) {
					thisSource.clip = defaultFootstepClips [thisTrack];
				
				} else if (playMode == AudioPlayType.Random) {
					thisSource.clip = defaultFootstepClips [Random.Range (0, defaultFootstepClips.Length)];
				}
				thisSource.Play ();
			
				
				if (playMode == AudioPlayType.Sequence) {
					// Example: with 3 clips the order is 0, 1, 2, 0.
					if (thisTrack >= defaultFootstepClips.Length - 1) {
						thisTrack = 0;
					} else {
						thisTrack += 1;
					}
				}
			}
			//try again
			if (cache.moveMod.isMoving && !cache.awareMod.isInAir)
			{
				CancelInvoke("PlayFootstep"); //keep one chain, also when called from an animation event
				if (!customPlayActive){Invoke("PlayFootstep", GetIntervall());} else {Invoke("PlayFootstep", customPlayIntervall);}
			} else {
				//if the character is idle or flying, stop trying to play footsteps
				hasStartedPlaying = false;
			}
			
		}
		
		
		/// <summary>
		/// Gets the proper intervall according to the charaters speed and the play speed rules set.
		/// Only people that know what they are doing should touch this part -- unless absoultly needed.
		/// </summary>
		/// <returns>The intervall.</returns>
		private float GetIntervall()
		{
			for (int i = 0; i < playSpeedRules.Length; i++)
			{
				// minSpeed is inclusive and maxSpeed exclusive, and the first matching rule wins.
				// Example: rules [0,2)→0.6 and [2,6)→0.35 give 0.35 at speed 2. Speeds outside
				// every rule use 0.5.
				if (cache.moveMod.speed >= playSpeedRules[i].minSpeed && cache.moveMod.speed < playSpeedRules[i].maxSpeed)
				{
					return playSpeedRules[i].footStepInterval;
				}
			}
			return 0.5f;
		}
		
		/// <summary>
		/// Starts a custom play without having to work with the manager script.
		/// </summary>
		public void StartCustomPlay()
		{
			// The flag is set before the invoke so the steps that follow also use the custom
			// interval.
			customPlayActive = true;
			CancelInvoke("PlayFootstep"); //the custom play replaces a running footstep chain
			Invoke("PlayFootstep", customPlayIntervall);
		}
		
		/// <summary>
		/// Sets the audio play intervall if wishing to start a custom play and stop the static footstep sound.
		/// </summary>
		/// <param name="newIntervall">New intervall.</param>
		public void SetCustomInterval(float newIntervall)
		{
			// Takes effect when the next step is scheduled; a step already pending keeps its old
			// delay.
			customPlayIntervall = newIntervall;
		}
		
		/// <summary>
		/// Stops the custom play.
		/// </summary>
		public void StopCustomPlay()
		{
			customPlayActive = false;
			StopPlay();
		}
		
		/// <summary>
		/// Stops playing now.
		/// Just in case you were wanting to stop footsteps too
		/// </summary>
		public void StopPlay()
		{
			// Cancels every pending invoke on this component. customPlayActive is left unchanged;
			// StopCustomPlay clears it.
			CancelInvoke();
			hasStartedPlaying = false;
		}
	}//end class
	
}//end namespace
