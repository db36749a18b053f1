using UnityEngine;

public class BotsStateManager : MonoBehaviour {

	private Bots target;

	// Use this for initialization
	void Start () {
		target = GetComponent<Bots>();
	}
	
	// Update is called once per frame
	void Update () {
	
		// A saved hp of zero or less is refilled to full. max_hp is mirrored every frame.
		if(PlayerData.BotsData.hp <= 0){
			PlayerData.BotsData.hp = target.status.max_hp;
		}
		
		PlayerData.BotsData.max_hp = target.status.max_hp;
	}
}
