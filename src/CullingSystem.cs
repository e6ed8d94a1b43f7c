/*
 * Every two seconds, compares the main camera's distance to this object with two squared ranges,
 * and switches the AI agent (through PerformanceCache and the Animator) or the child renderers off
 * beyond range and back on within it. Start caches the components, squares the ranges and
 * schedules C only when at least one culling flag is set.
 */
using UnityEngine;
namespace AIDesigner{
[AddComponentMenu("AI Designer/Culling and Performance/Add Culling System to Object")]
public class CullingSystem : Base {
	PerformanceCache performanceCache;private Animator animator;
	[Header("Disable this Renderer at Distance? (from main cam)")]public bool disableRenderersAtDistance = false;
	private float renderCullingRangeSqr;private bool renderersHidden;
	private Renderer[] renderers;
	[Header("Disable this A.I. at Distance? (from main cam)")]public bool disableAgentAtDistance = false;
		
	private float agentCullingRangeSqr;private bool agentDisabled;
	public float renderCullingRange = 50f;      
	public float agentCullingRange = 50f;private Transform myTransform;

	private void EnableAgent()
	{
		if (!(performanceCache == null)){performanceCache.EnableAgent();
			if(!(animator==null)){animator.enabled = true;}
			agentDisabled = false;
		}
	}

	/// <summary>
	/// Works on squared distances, so no square root is needed: with a range of 50 the limit is
	/// 2500, and a camera 60 units away (3600) crosses it.
	/// </summary>
	public void C()  {
		if (disableAgentAtDistance&&!(Camera.main==null)&&Camera.main.enabled) {
			var cameraDirection = Camera.main.gameObject.transform.position - myTransform.position;
			if (cameraDirection.sqrMagnitude > agentCullingRangeSqr){
				if(!agentDisabled){DisableAgent();}
			}else if(agentDisabled){EnableAgent();}}
		if(disableRenderersAtDistance&&!(Camera.main==null)&&Camera.main.enabled) {
			var cameraDirection = Camera.main.gameObject.transform.position - myTransform.position;
			if (cameraDirection.sqrMagnitude > renderCullingRangeSqr){
				if(!renderersHidden){HideRenderers();}
			}else if(renderersHidden){ShowRenderers();}}
	}

	private void HideRenderers() {
            // The renderer list is gathered at hide time, and ShowRenderers reuses this same
            // array.
            renderers = GetComponentsInChildren<Renderer>();
            foreach (Renderer rend in renderers){rend.enabled = false;}
            if (!(animator==null)){animator.enabled = false;}
            renderersHidden = true;
    }

	// Use this for initialization
	void Start () {
		myTransform = transform;
		performanceCache = GetComponent<PerformanceCache>();
		animator = GetComponent<Animator>();
		// The ranges are squared once here, so later edits to the range fields have no effect.
		renderCullingRangeSqr = renderCullingRange * renderCullingRange;
		agentCullingRangeSqr = agentCullingRange * agentCullingRange;
		if (disableAgentAtDistance || disableRenderersAtDistance) {
			// The method is scheduled by its name, so renaming C stops the updates.
			InvokeRepeating("C", 2f, 2f);
		}

	}

	private void ShowRenderers() {
            Debug.Log("showing renders");foreach (Renderer rend in renderers){if (!(renderers==null)){rend.enabled = true;}}
            if (!(animator==null)){animator.enabled = true;}
            renderersHidden = false;
    }

	private void DisableAgent(){
		// agentDisabled changes only when a PerformanceCache is present.
		if (!(performanceCache == null))
		{
			performanceCache.DisableAgent();
			if (!(animator == null))
			{animator.enabled = false;}
			agentDisabled = true;
		}
	}
}
}
