/*
 * Meters an agent's movement with a point budget. While the cached move module reports it is
 * moving, points drain on a repeating timer, and a separate timer refills them up to a cap. A
 * polling loop, started by a delayed setup, turns the drain on and off and locks movement whenever
 * the budget hits zero.
 */
using UnityEngine;

namespace AIDesigner
{
	[AddComponentMenu("AI Designer/Controllers/Movement Points Controller")]
	[RequireComponent(typeof(PerformanceCache))]
	public class MovementPointsController : Base
	{
		private PerformanceCache performanceCache;

		[Header("MOVE POINTS SETUP")]
		[Range(0f, 1000f)]
		public float remainingMovePoints = 50f;

		[Range(0f, 1000f)]
		public float maxMovePoints = 50f;

		[Header("HOW OFTEN TO SPEND POINTS? (SECONDS)")]
		[Range(0f, 5f)]
		public float spendInterval = 0.2f;

		[Header("HOW MANY POINTS TO SPEND PER ABOVE TIME?")]
		[Range(0f, 1000f)]
		public float spendPointsPerInterval = 1f;

		[Header("ADDITIONAL SPEND MULTIPLIER BASED ON SPEED?")]
		[Range(1f, 100f)]
		public float spendPointsSpeedMultiplier = 1f;

		[Header("POINTS RECOVERY SETTINGS")]
		public bool autoRecoverPoints = true;

		[Range(1f, 60f)]
		public float recoverInterval = 2f;

		[Range(0f, 1000f)]
		public float recoverAmount = 5f;

		public bool recoverOnlyWhenStopped;

		private bool isSpending;

		private bool isRecovering;

		/// <summary>
		/// Runs 1.5 seconds after Start. Without a move module it disables the component and never
		/// schedules the polling or recovery loops.
		/// </summary>
		private void DelayStart()
		{
			if (performanceCache.moveMod == null)
			{
				Utils.LogWarning("Movement Pts Controller", "Your agent (" + base.gameObject.name + ") does not have a Movement Controller attached! Please add one.");
				base.enabled = false;
				return;
			}
			if (autoRecoverPoints)
			{
				InvokeRepeating("Recover", recoverInterval, recoverInterval);
			}
			InvokeRepeating("TK", 0.1f, 0.1f);
		}

		public void SpendPoints()
		{
			// Each tick costs the flat amount plus the multiplier times the current speed, e.g. 1
			// + 1 × 3.5 = 4.5 points at speed 3.5.
			remainingMovePoints -= spendPointsPerInterval + spendPointsSpeedMultiplier * performanceCache.moveMod.speed;
			if (remainingMovePoints < 0f)
			{
				remainingMovePoints = 0f;
			}
		}

		public void Recover()
		{
			bool mayRecover = true;
			// With recoverOnlyWhenStopped set, nothing is added while the spend timer is running,
			// though the cap check below still applies.
			if (recoverOnlyWhenStopped && isSpending)
			{
				mayRecover = false;
				isRecovering = false;
			}
			if (mayRecover)
			{
				remainingMovePoints += recoverAmount;
				isRecovering = true;
			}
			if (remainingMovePoints > maxMovePoints)
			{
				remainingMovePoints = maxMovePoints;
			}
		}

		public void StartRecovering()
		{
			InvokeRepeating("Recover", recoverInterval, recoverInterval);
		}

		public void StopRecovering()
		{
			CancelInvoke("Recover");
			isRecovering = false;
		}

		public bool IsRecovering()
		{
			return isRecovering;
		}

		private void Start()
		{
			performanceCache = GetComponent<PerformanceCache>();
			Invoke("DelayStart", 1.5f);
		}

		public void RecoverPoints(float addThisMuch)
		{
			float newPoints = remainingMovePoints + addThisMuch;
			if (newPoints > maxMovePoints)
			{
				newPoints = maxMovePoints;
			}
			remainingMovePoints = newPoints;
		}

		private void TK()
		{
			// Polled every 0.1 s, this keeps isSpending matching whether SpendPoints is currently
			// scheduled.
			if (performanceCache.moveMod.isMoving && !isSpending)
			{
				InvokeRepeating("SpendPoints", spendInterval, spendInterval);
				isSpending = true;
			}
			else if (!performanceCache.moveMod.isMoving && isSpending)
			{
				CancelInvoke("SpendPoints");
				isSpending = false;
			}
			// Movement stays locked at zero points until Recover or RecoverPoints lifts the total
			// above zero.
			if (remainingMovePoints > 0f)
			{
				performanceCache.moveMod.ReleaseMoveLock();
			}
			else
			{
				performanceCache.moveMod.MoveLock();
			}
		}
	}
}
