/*
 * Counts down effectDuration seconds from each enable, then stops the particle system with its
 * children and disables any CFX_Demo_Translate on the same object.
 */
using UnityEngine;
[RequireComponent(typeof(ParticleSystem))]
public class CFX_AutoStopLoopedEffect : MonoBehaviour {
	
	public float effectDuration = 2.5f;
	private float currentDuration;
	
	void OnEnable () {
		currentDuration = effectDuration;
	}

	void Update () {
		if(currentDuration>0){
			currentDuration-=Time.deltaTime;	
			if(currentDuration<=0){
				GetComponent<ParticleSystem>().Stop(true);
				CFX_Demo_Translate trans = gameObject.GetComponent<CFX_Demo_Translate>();
				if(trans!=null){trans.enabled = false;}
			}
		}
	}
}
