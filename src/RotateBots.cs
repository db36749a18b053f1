using UnityEngine;
using TouchScript.Gestures;
using TouchScript.Events;

/// <summary>
/// Dragging turns the first child rather than this object.
/// </summary>
public class RotateBots : MonoBehaviour {
	// Use this for initialization
	void Start () {
		GetComponent<PanGesture>().StateChanged += HandleStateChanged;
	}
	
	// Update is called once per frame
	void Update () {
		
	}
	
	void HandleStateChanged (object sender, GestureStateChangeEventArgs e)
	{
		if (e.State == Gesture.GestureState.Changed) {
			PanGesture pan = (PanGesture)sender;
			// A horizontal world pan of 0.5 rotates the model by -45 degrees about Y.
			transform.GetChild(0).Rotate (new Vector3 (0,-pan.WorldDeltaPosition.x * 90,0));
		}
	}
}
