using UnityEngine;

public class EquipPlayer : MonoBehaviour {

	// Use this for initialization
	void Start () {
		
		// Builds the robot from the saved equipment when the scene starts.
		BotsAssembly ba = GetComponent<BotsAssembly>();
		ba.SetFullAttach(PlayerData.BotsData.Equips);
	}
}
