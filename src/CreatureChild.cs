/*
 * Forwards the model's AttackImpact animation event to the parent's CallbackAttack.
 */
using UnityEngine;

public class CreatureChild : MonoBehaviour {
	
	private void AttackImpact(){
		transform.parent.SendMessage("CallbackAttack");
	}
	
}
