// TimedAutoDestroy
using UnityEngine;

namespace AIDesigner
{
	[AddComponentMenu("AI Designer/Misc Helpers/Timed Auto Destroy")]
	public class TimedAutoDestroy : Base {

		[Range(0f, 60f)]
		public float destroyTime = 5f;

		void Update () {
		}
		void Start () {
			// Destruction is scheduled once at Start, so later changes to destroyTime don't alter
			// the delay.
			Destroy (gameObject, destroyTime);
		}
	}
}
