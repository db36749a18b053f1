/*
 * When the fight intro ends, lets both battlers act through the battle controller, then removes
 * this object.
 */
using UnityEngine;

public class Fight : MonoBehaviour {
	public BattleCuts battle_interface;
	
	public void FightDirectionEnd () {
		battle_interface.OnFightDirectionEnd ();
		Destroy(this.gameObject);
	}
}
