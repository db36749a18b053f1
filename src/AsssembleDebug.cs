using UnityEngine;

public class AsssembleDebug : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	
	/// <summary>
	/// Gives the player two fixed test items.
	/// </summary>
	private void GetPartsDebug(){
		PermanenceBase<PlayerData>.Instance.AddItem(new InvGameItem(9));
		PermanenceBase<PlayerData>.Instance.AddItem(new InvGameItem(10));
	}
	
}
