using UnityEngine;

public class FieldDebug : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	
	/// <summary>
	/// Grants 10000 tokens for testing.
	/// </summary>
	private void DebugMetal(){
	
		PermanenceBase<PlayerData>.Instance.AddToken(10000);
		
	}
}
