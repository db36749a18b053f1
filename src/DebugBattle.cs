/*
 * Reloads the Battle level when an OnceAgain message reaches this object.
 */
using UnityEngine;

public class DebugBattle : MonoBehaviour {

	private void OnceAgain(){
		Application.LoadLevel("Battle");
	}
		
}
