/*
 * Persistent skill table indexed by SkillID's int value, so the skill entries must follow enum
 * order. SkillID.None is -1 and has no entry.
 */
using UnityEngine;


public class SkillManager : PermanenceBase<SkillManager> {
	
	public enum Slot{
		
		Wep,
		Shield,
		Leg,
	}
	
	public enum SkillID{
		None = -1,
		PunchR,
		Slush,
		Shoot,
		
		Search,
		Guard,
		Knockback,
		Kick,
		Lose,
	}
	
	
	[System.Serializable]
	public class Skill{
		public string anim_name;
		public AudioClip karaburi;
		public string atlas_name;
		public float cool_down_scale;
		public int knockback;
		public Slot slot;
		
		public int Priority;
	}
	
	public Skill[] skill;
	
	public string GetSpriteName(SkillID id){
		return skill[(int)id].atlas_name;
	}
		
}
