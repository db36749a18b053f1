/*
 * Sets a child Animator bool for one step only: Start raises it, and the first FixedUpdate lowers
 * it and removes this component.
 */
using UnityEngine;

public class BotsFirstAnime : MonoBehaviour {

	public string pausename;

	// Use this for initialization
	void Start () {
		GetComponentInChildren<Animator>().SetBool(pausename,true);
	}
	
	void FixedUpdate(){
		GetComponentInChildren<Animator>().SetBool(pausename,false);
		Destroy(this);
		
	}
}
