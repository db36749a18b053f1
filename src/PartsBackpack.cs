/*
 * Holds a reference to the bot assembly for the parts backpack.
 */
using UnityEngine;

public class PartsBackpack : MonoBehaviour {
	public BotsAssembly ref_BotsAssembly;
	
	void Start () {
	}
	
	void OnClick () {
	}
}
