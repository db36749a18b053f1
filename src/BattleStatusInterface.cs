/*
 * Each frame, once the battle has a player object, copies its HP and HP ratio into child labels
 * found by name. When an ATK child exists, it also copies attack, defense, accuracy and weight.
 */
using UnityEngine;

public class BattleStatusInterface : MonoBehaviour {
	
	public Battler target;
	
	// Use this for initialization
	void Start () {
	
	
	}
	
	// Update is called once per frame
	void Update () {
		if(Singleton<BattleCuts>.Instance.player != null) {
			target = Singleton<BattleCuts>.Instance.player.GetComponent<Battler>();
			//HP更新
			transform.Find("HP").GetComponentInChildren<UILabel>().text = target.status.hp.ToString();
			UISlider hp_bar = transform.Find("HP").GetComponentInChildren<UISlider>();
			
			// Skipping a zero max HP avoids dividing by zero, and the bar keeps its last value.
			// For example, 30 of 120 HP fills it to 0.25.
			if(target.status.max_hp != 0) {
				hp_bar.sliderValue = (float)target.status.hp / (float)target.status.max_hp;
			}
			
			//味方ステ更新
			if(transform.Find("ATK") != null && target != null) {
				transform.Find("ATK").GetComponentInChildren<UILabel>().text = target.status.atk.ToString();
				transform.Find("DEF").GetComponentInChildren<UILabel>().text = target.status.def.ToString();
				transform.Find("ACC").GetComponentInChildren<UILabel>().text = target.status.acc.ToString();
				transform.Find("Weight").GetComponentInChildren<UILabel>().text = target.status.weight.ToString();
			}
		}
	}
}
