using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// A catalogue entry: a robot part with its stats and skills.
/// </summary>
[System.Serializable]
public class InvBaseItem {
	
	/// <summary>
	/// Values index the robot's equipment; TOTAL is a count, not a slot.
	/// </summary>
	public enum Slot{
		Head,
		Torso,
		Arm,
		Leg,
		Weapon,
		TOTAL,
	}
	
	public enum WeaponType{
		None,
		Sword,
		Gun,
	}
	
	public int id;
	public string name;
	public Slot slot;
	public WeaponType weaponType;
	/// <summary>
	/// The part's model: its mesh for a body part, the attached object for a weapon.
	/// </summary>
	public GameObject attachment;
	public List<InvStat> stats = new List<InvStat>();
	public List<SkillManager.SkillID> skills = new List<SkillManager.SkillID>();
	/// <summary>
	/// Metals paid when the part is sold.
	/// </summary>
	public int price;
}
