/*
 * Wraps a child UISlider; SetProgress works only after Start has found it.
 */
using UnityEngine;

public class ExploreProgress : MonoBehaviour {
	
	UISlider bar;
	
	// Use this for initialization
	void Start () {
		
		bar = GetComponentInChildren<UISlider>();
	
	}
	
	public void SetProgress(float progress){
		
		bar.sliderValue = progress;
	}
}
