/*
 * Sends its skill state to the player's bot when clicked. Each frame it shows that skill's icon
 * and sets the interval sprite's fill from the skill's interval.
 */
using UnityEngine;

public class SkillButton : MonoBehaviour {
	public Bots playerbots;
	public Bots.SkillState skillstate;
	public UISprite icon;
	public UISprite interval;
	
	void OnClick () {
		playerbots.RequestSkill (skillstate);
	}
	
	void Update () {
		icon.spriteName = PermanenceBase<SkillManager>.Instance.GetSpriteName (skillstate.id);
		interval.fillAmount = skillstate.interval;
	}
	
	void Initialize (Bots.SkillState sstate) {
		skillstate = sstate;
	}
}
