// Stand-in for TouchScript, touch input: gestures raise StateChanged when the host sets their State.
using System;
using UnityEngine;
using TouchScript.Events;

namespace TouchScript.Events {
	public class GestureStateChangeEventArgs : EventArgs {
		public Gestures.Gesture.GestureState State { get; private set; }
		public GestureStateChangeEventArgs(Gestures.Gesture.GestureState state) { State = state; }
	}
}

namespace TouchScript.Gestures {
	public class Gesture : MonoBehaviour {
		public enum GestureState { Possible, Began, Changed, Ended, Cancelled, Failed }
		GestureState mState;
		public event EventHandler<GestureStateChangeEventArgs> StateChanged;

		public GestureState State {
			get { return mState; }
			set {
				mState = value;
				if (StateChanged != null) StateChanged(this, new GestureStateChangeEventArgs(value));
			}
		}
	}

	public class PanGesture : Gesture {
		public Vector3 WorldDeltaPosition { get; set; }
	}
}
