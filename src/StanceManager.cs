/*
 * Switches a character between named stances by setting animator bool parameters and, when the
 * stance changes, optionally resizing a capsule collider and changing movement speed through the
 * sibling PerformanceCache. Start gets the cache and may activate a configured initial stance.
 * ActivateStance finds the stance by name and ignores unknown names.
 */
using UnityEngine;

namespace AIDesigner
{
	[RequireComponent(typeof(PerformanceCache))]
	[AddComponentMenu("AI Designer/Controllers/Stance Manager")]
	public class StanceManager : Base
	{
		[Header("Manage Stances:")]
		public Stance[] stances;

		[Header("Set Initial Stance? (optional)")]
		public bool setInitial;
		public string initialStanceName = "";

		private string currentStance = "";
		private PerformanceCache cache;
		
		private void Start() {
			cache = GetComponent<PerformanceCache>();
			if (setInitial && initialStanceName != "") {
				ActivateStance(initialStanceName);
			}
		}
		
		public void ActivateStance(string stanceName) {
			int stanceIndex = FindStanceIndex(stanceName);
			if (stanceIndex != -1) { //valid stance
				// Unless this stance keeps other bools, every other stance's bool is cleared
				// first, so only this one stays true.
				if (stances[stanceIndex].keepOtherBoolsEnabled == false) {
					for (int i = 0; i < stances.Length; i++) {
						if (i != stanceIndex) {
							cache.avatar.SetBool(stances[i].animBoolName, false);
						}
					}
				}
				
				cache.avatar.SetBool(stances[stanceIndex].animBoolName, true);

				// Activating the same stance again still sets the bools but skips the collider and
				// speed changes.
				if (currentStance != stanceName) {

					if (stances[stanceIndex].changeColliderSettings && cache.capCollider != null) {
						cache.capCollider.height = stances[stanceIndex].colliderHeight;
						cache.capCollider.radius = stances[stanceIndex].colliderRadius;
						cache.capCollider.center = stances[stanceIndex].colliderCenter;
					}
					if (stances[stanceIndex].changeSpeed && cache.moveMod != null) {
						cache.moveMod.SetNewTopSpeed(stances[stanceIndex].newMaxSpeed);
					}
					if (stances[stanceIndex].revertMoveSpeed) {
						cache.moveMod.ResetTopSpeed();
					}
					if (stances[stanceIndex].multiplySpeed) {
						cache.moveMod.SetTopSpeedMultiplier(stances[stanceIndex].speedMultiplier);
					}
				}

				currentStance = stanceName;
			}
		}
		
		/// <summary>
		/// Returns the index of the first exact name match, so duplicate names resolve to the
		/// earlier entry, or -1 when none matches.
		/// </summary>
		private int FindStanceIndex(string stanceName) {
			for (int i = 0; i < stances.Length; i++) {
				if (stances[i].name == stanceName) {
					return i;
				}
			}
			return -1;
		}

	}
}
