/*
 * Bends a spine bone every frame toward a tracked target, or toward random angles when idle.
 * LateUpdate turns the target's collider centre or position into clamped goal angles diffY and
 * diffX. AccelerateY and AccelerateX then ease curY and curX toward those goals by incre. Those
 * values are added to the spine's local Euler angles. While no target is set, a repeating
 * GetRandomLook invoke, started by Start or ReleaseTarget, picks new random goals.
 */
using System;
using UnityEngine;

namespace AIDesigner {
	[AddComponentMenu("AI Designer/Procedural Animations/Add Procedural Animator")]
	public class ProceduralAnimator : Base {
		[HeaderAttribute("Bend permissions?")]
		public bool allowBendUpDown = true;

		public bool allowBendLeftRight = true;

		private PerformanceCache performanceCache;

		[HeaderAttribute("Random procedural idle")]
		public bool autoPlayRandom = true;

		private Transform target;

		public float timeToChange = 1.2f;

		[HeaderAttribute("Insert your bone or model parts")]
		public ProceduralAnimator.Bones bones;

		private bool isTracking;

		[RangeAttribute(1f, 90f)]
		[HeaderAttribute("Advanced settings")]
		public float yLim = 30f;

		[RangeAttribute(1f, 90f)]
		public float xLim = 15f;

		[RangeAttribute(0f, 5f)]
		public float incre = 0.1f;

		[HeaderAttribute("Runtime debug use")]
		public float curY;

		public float curX;

		public float diffY;

		public float diffX;

		/// <summary>
		/// Moves curX toward targetX by at most incre, snapping onto the target when a full step
		/// would overshoot; for example curX 0.95, incre 0.1 and target 1 gives 1, not 1.05. Equal
		/// values leave curX unchanged.
		/// </summary>
		public void AccelerateX(float targetX) {
			if (curX < targetX) {
				if (curX + incre > targetX) {
					curX = targetX;
					return;
				}
				curX += incre;
				return;
			}
			if (curX > targetX) {
				if (curX - incre < targetX) {
					curX = targetX;
					return;
				}
				curX -= incre;
				return;
			}
		}

		private void LateUpdate() {
			Collider targetCollider;
			Vector3 targetCenter;
			if (target != null) {
				targetCollider = target.gameObject.GetComponent<Collider>();
				if (targetCollider == null) {
					// Without a collider the target's pivot is used. The offset is doubled and
					// then clamped, so a height gap of 20 with yLim 30 gives 40, clamped to 30.
					diffY = UnityEngine.Mathf.Clamp((target.position.y - performanceCache.transform_cache.position.y) * 2f, -yLim, yLim);
					diffX = UnityEngine.Mathf.Clamp((target.position.x - performanceCache.transform_cache.position.x) * 2f, -xLim, xLim);
				} else {
					targetCenter = targetCollider.bounds.center;
					diffY = UnityEngine.Mathf.Clamp((targetCenter.y - performanceCache.transform_cache.position.y) * 2f, -yLim, yLim);
					diffX = UnityEngine.Mathf.Clamp((targetCenter.x - performanceCache.transform_cache.position.x) * 2f, -xLim, xLim);
				}
			}
			// When an axis is disabled, its current angle stays frozen at whatever value it last
			// reached.
			if (allowBendUpDown) {
				AccelerateY(diffY);
			}
			if (allowBendLeftRight) {
				AccelerateX(diffX);
			}
			// curX goes into the y angle and curY into the z angle, and both are added to the
			// spine's present local angles rather than replacing them.
			bones.spine.localEulerAngles = new Vector3(bones.spine.localEulerAngles.x, bones.spine.localEulerAngles.y + curX, bones.spine.localEulerAngles.z + curY);
		}

		/// <summary>
		/// Called by InvokeRepeating; once random idle is off or a target is set, it cancels its
		/// own repetition.
		/// </summary>
		public void GetRandomLook() {
			if (autoPlayRandom && target == null) {
				if (!isTracking) {
					diffY = UnityEngine.Random.Range(-yLim, yLim);
					diffX = UnityEngine.Random.Range(-xLim, xLim);
				}
				return;
			}
			base.CancelInvoke("GetRandomLook");
		}

		public void ReleaseTarget() {
			isTracking = false;
			target = null;
			if (autoPlayRandom) {
				// Cancelling before restarting keeps a second repeating invoke from being stacked
				// on the first.
				base.CancelInvoke("GetRandomLook");
				StartGetRandomLook();
			}
		}

		public void SetNewTarget(Transform newTarget) {
			target = newTarget;
			isTracking = true;
		}

		public void AccelerateY(float targetY) {
			if (curY < targetY) {
				if (curY + incre > targetY) {
					curY = targetY;
					return;
				}
				curY += incre;
				return;
			}
			if (curY > targetY) {
				if (curY - incre < targetY) {
					curY = targetY;
					return;
				}
				curY -= incre;
				return;
			}
		}

		private void Start() {
			performanceCache = GetComponent<PerformanceCache>();
			if (autoPlayRandom) {
				StartGetRandomLook();
			}
		}

		public void StartGetRandomLook() {
			// The first call comes after timeToChange seconds, then repeats every timeToChange
			// seconds.
			base.InvokeRepeating("GetRandomLook", timeToChange, timeToChange);
		}

		[Serializable]
		public struct Bones {
			public Transform spine;

			public Transform neck;

			public Transform rightShoulder;

			public Transform leftShoulder;

			public Transform rightLeg;

			public Transform leftLeg;

			/// <summary>
			/// The argument is ignored; every bone reference starts null.
			/// </summary>
			public Bones(int unused) {
				spine = null;
				neck = null;
				rightShoulder = null;
				leftShoulder = null;
				rightLeg = null;
				leftLeg = null;
			}
		}
	}
}
