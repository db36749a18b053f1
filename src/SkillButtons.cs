/*
 * Waits each frame until the battle's player bot has skills, then creates one button per skill, at
 * most four, and removes this component so the buttons are built only once.
 */
using UnityEngine;

public class SkillButtons : MonoBehaviour {
	public const int skill_max = 4; 
	
	public GameObject template;
	public Bots playbots;
	public int space = 128;

	public void Update() {
		if(Singleton<BattleCuts>.Instance.player != null) {
			playbots = Singleton<BattleCuts>.Instance.player.GetComponent<Bots>();
			if(playbots.SkillStates.Count > 0) {
				MakeButtons ();
				Destroy (this);
			}
		}
	}
	
	public void MakeButtons () {
		for(int i=0;i<skill_max;i++) {
			// Skills beyond the bot's count are skipped, and skills past the fourth never get a
			// button.
			if(i >= playbots.SkillStates.Count) continue;
			
			SkillButton sb;
			GameObject skb = NGUITools.AddChild (gameObject, template);
			Transform t = skb.transform;
			// Buttons are placed i*space apart; with space 128 the third button sits at x 256.
			t.localPosition = new Vector3 (i*space,0,0);
			
			sb = skb.GetComponent<SkillButton>();
			sb.playerbots = playbots;
			sb.skillstate = playbots.SkillStates[i];
		}
	}
}
