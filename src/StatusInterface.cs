/*
 * Each frame writes the saved bot HP and HP ratio, the metal count when a Metals child exists, and
 * the stats of a Battler found at start into labels located by child name.
 */
using UnityEngine;

public class StatusInterface : MonoBehaviour {

	Battler target;
	// Use this for initialization
	void Start () {
		// Takes whatever Battler the scene returns first; if there is none, the stat labels are
		// never updated.
		target = (Battler)FindObjectOfType(typeof(Battler));
	}
	
	// Update is called once per frame
	void Update () {
		//HP更新
		transform.Find("HP").GetComponentInChildren<UILabel>().text = PlayerData.BotsData.hp.ToString();
		if(transform.Find("Metals") != null) {
			transform.Find ("Metals").GetComponentInChildren<UILabel>().text = PlayerData.data.Metals.ToString();
		}
		UISlider hp_bar = transform.Find ("HP").GetComponentInChildren<UISlider>();
		// A zero max HP leaves the bar unchanged and avoids dividing by zero; 50 of 200 gives
		// 0.25.
		if(PlayerData.BotsData.max_hp != 0) {
			hp_bar.sliderValue = (float)PlayerData.BotsData.hp / (float)PlayerData.BotsData.max_hp;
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
