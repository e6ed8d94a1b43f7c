namespace AIDesigner
{
	using UnityEngine;

	/// <summary>  
	/// MAIN USE: To set a new movement speed and acceleration on the agent and enables changing back to the old speed and acceleration after a certain duration.  
	///   
	/// DETAILED: The purpose of the Burst Move Controller is to give the affected agent a Rambo-like sudden burts of speed. This can be used for a variety of reasons.   
	///   
	/// For example: it could be used as a special bonus, like if the player has done a special move like Kung Fu jump, the agent could suddenly boost his speed for a short duration to avoid the incoming flying kung foo attack.   
	///   
	/// Another example: it could be for a power up shield item - like if the player has walked into the enemy agent, the agent could activate an invincible shield for a couple seconds giving the agent a speed boost, making him more ruthless and deadly while attacking.  
	///   
	/// Remember very important: This component requires the Movement Controller component to work.  
	///   
	/// </summary>  
	[AddComponentMenu("AI Designer/Controllers/Burst Movement Controller")]
	[RequireComponent(typeof(PerformanceCache))]
	public class BurstMoveController : Base
	{
		public enum BurstSpeedMode
		{
			UseNewSpeed = 0,
			MultiplyOldSpeed = 1
		}

		public enum BurstActivation
		{
			AlwaysOn = 0,
			OnlyOnFlagActive = 1
		}

		private PerformanceCache performanceCache;

		[HeaderAttribute("WHEN TO USE BURST MODE?")]
		public BurstActivation burstActivation;
		[HeaderAttribute("IF 'AlwaysOn', WAIT # SECS BEFORE BURST?")]
		public float burstInterval = 5f;
		[HeaderAttribute("IF 'FlagActive', WHAT FLAG?")]
		public string activeOnThisFlag = "";
		public float checkFlagInterval = 1f;

		[HeaderAttribute("HOW TO APPLY BURST SPEED?")]
		public BurstSpeedMode burstSpeedMode;
		[HeaderAttribute("BURST MODE: USE NEW SPEED")]
		public float newSpeed = 10f;
		[HeaderAttribute("BURST MODE: MULTIPLY OLD SPEED")]
		public float oldSpeedMultiplier = 1f;
		[HeaderAttribute("SET NEW ACCELERATION")]
		public bool setAcceleration;
		public float acceleration = 2f;

		[HeaderAttribute("HOW LONG TO BURST MOVE BEFORE RESET?")]
		public float burstDuration = 2f;

		[HeaderAttribute("RUNTIME STOP-SWITCH")]
		public bool stop;

		private bool isBursting;

		public void AlwaysOnMode()
		{
			if (!stop)
			{
				StartBurst();
			}
		}

		private void Start()
		{
			performanceCache = GetComponent<PerformanceCache>();
			if (performanceCache.moveMod == null)
			{
				Utils.LogWarning("Burst Move Controller", "Your agent (" + gameObject.name + ") does not have a Movement Controller attached! Please add one.");
				base.enabled = false;
			}
			if (burstActivation == BurstActivation.AlwaysOn)
			{
				// Invoke calls methods by name, so renaming AlwaysOnMode, BurstOnFlag or
				// StopBurstAndRest breaks this chain without a compile error.
				Invoke("AlwaysOnMode", burstInterval);
			}
			else if (burstActivation == BurstActivation.OnlyOnFlagActive)
			{
				Invoke("BurstOnFlag", checkFlagInterval);
			}
		}

		/// <summary>
		/// Ends a burst and restores top speed and acceleration, even when setAcceleration is off,
		/// then schedules the next check. With AlwaysOn and the defaults (5 s wait, 2 s burst), a
		/// burst starts every 7 s.
		/// </summary>
		public void StopBurstAndRest()
		{
			if (performanceCache.moveMod != null)
			{
				performanceCache.moveMod.ResetTopSpeed();
				performanceCache.moveMod.ResetAcceleration();
			}
			isBursting = false;
			// Once stop is set, nothing is rescheduled, so the cycle ends and clearing stop later
			// does not restart it.
			if (!stop && burstActivation == BurstActivation.AlwaysOn)
			{
				Invoke("AlwaysOnMode", burstInterval);
			}
			else if (!stop && burstActivation == BurstActivation.OnlyOnFlagActive)
			{
				Invoke("BurstOnFlag", checkFlagInterval);
			}
		}

		private void StartBurst()
		{
			if (!isBursting && !stop && performanceCache.moveMod != null)
			{
				if (burstSpeedMode == BurstSpeedMode.UseNewSpeed)
				{
					performanceCache.moveMod.SetNewTopSpeed(newSpeed);
				}
				else if (burstSpeedMode == BurstSpeedMode.MultiplyOldSpeed)
				{
					// The default multiplier of 1 leaves the speed unchanged.
					performanceCache.moveMod.SetTopSpeedMultiplier(oldSpeedMultiplier);
				}
				if (setAcceleration)
				{
					performanceCache.moveMod.SetNewAcceleration(acceleration);
				}
				// Blocks a second burst and a second reset timer from overlapping.
				isBursting = true;
				Invoke("StopBurstAndRest", burstDuration);
			}
		}

		public void BurstOnFlag()
		{
			// Without a brain, polling ends for good.
			if (performanceCache.brain != null)
			{
				if (performanceCache.brain.GetFlag(activeOnThisFlag))
				{
					StartBurst();
				}
				// While bursting, polling pauses; StopBurstAndRest restarts it after the burst.
				if (!isBursting)
				{
					Invoke("BurstOnFlag", checkFlagInterval);
				}
			}
		}
	}
}
