/*
 * Assembles a bot's body from equipped items and derives its stats and skill list. Awake builds
 * one Equip record per slot and binds the Head, Torso, Leg and Arm slots to the skinned meshes
 * under p01. AssemblePartsSub swaps meshes and materials for body parts, or hands weapons to the
 * matching AttachPoints. SetFullAttach, AssembleParts and DetachWeapon each finish by recomputing
 * the Battler's status from every equipped item, and SetFullAttach also rebuilds the skill list
 * read by Bots.
 */
using UnityEngine;
using System.Collections.Generic;

public class BotsAssembly : MonoBehaviour {

	[System.Serializable]
	public class Equip{
		public SkinnedMeshRenderer target_renderer;
		public SkinnedMeshRenderer target_renderR;
		public Transform target;
		public InvGameItem item_data;
	}

	/// <summary>
	/// One Equip per InvBaseItem.Slot up to TOTAL, indexed by the slot's int value.
	/// </summary>
	private Equip[] Equips = new Equip[(int)InvBaseItem.Slot.TOTAL];
	public AttachPoint[] ap;
	public Avatar TestAvatar;
	public AudioClip attach_sound;
	
	public InvBaseItem.WeaponType WeaponType;
	
	public List<SkillManager.SkillID> skills;
	
	private void Awake () {
		// Replaces any inspector-set points with the AttachPoint components found in children.
		ap = GetComponentsInChildren<AttachPoint>();
		
		for(int i=0;i<(int)InvBaseItem.Slot.TOTAL;i++){
			Equips[i] = new Equip();
			
			switch((InvBaseItem.Slot)i){
				
				case InvBaseItem.Slot.Head:
					Equips[i].target_renderer = transform.FindChild("p01/Head").GetComponent<SkinnedMeshRenderer>();
					break;
				
				case InvBaseItem.Slot.Torso:
					Equips[i].target_renderer = transform.FindChild("p01/Torso").GetComponent<SkinnedMeshRenderer>();
					break;
				
				case InvBaseItem.Slot.Leg:
					Equips[i].target_renderer = transform.FindChild("p01/Leg").GetComponent<SkinnedMeshRenderer>();
					break;
				
				case InvBaseItem.Slot.Arm:
					Equips[i].target_renderer = transform.FindChild("p01/Arm").GetComponent<SkinnedMeshRenderer>();
					break;
				
				// Slots without a mesh binding, such as Weapon, keep a null renderer and are shown
				// through attach points instead.
				default: //null
					Equips[i].item_data = null;
					break;
			}
			
			
		}
			
	}
	
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	
	public void SetFullAttach(InvGameItem[] data){
		// data is indexed by slot and must reach at least the Weapon index; null or id-0 entries
		// are skipped by AssemblePartsSub.
		AssemblePartsSub(data[(int)InvBaseItem.Slot.Torso]);
		AssemblePartsSub(data[(int)InvBaseItem.Slot.Head]);
		AssemblePartsSub(data[(int)InvBaseItem.Slot.Arm]);
		AssemblePartsSub(data[(int)InvBaseItem.Slot.Leg]);
		AssemblePartsSub(data[(int)InvBaseItem.Slot.Weapon]);
		
		
		// Status is rebuilt from a fresh Status, so hp restarts at the total given by the
		// equipment.
		GetComponent<Battler>().status = CalcBotsStatus(new Battler.Status());
		
		CalcSkills();
	}
	
	public InvGameItem DetachWeapon(){
		InvGameItem ret = null;
		
		// Reads and clears the saved PlayerData.BotsData equipment as well as this component's
		// Equips and the weapon attach points.
		if(PlayerData.BotsData.Equips[(int)InvBaseItem.Slot.Weapon] != null){
	
			ret = PlayerData.BotsData.Equips[(int)InvBaseItem.Slot.Weapon];
			PlayerData.BotsData.Equips[(int)InvBaseItem.Slot.Weapon] = null;
			Equips[(int)InvBaseItem.Slot.Weapon].item_data = null;
			
			for(int i=0;i<ap.Length;i++){
				if(ap[i].slot == InvBaseItem.Slot.Weapon)
					ap[i].Attach(null);
			}
		}
		
		GetComponent<Battler>().status = CalcBotsStatus(new Battler.Status());
		
		return ret;
	}
	
	private InvGameItem AssemblePartsSub(InvGameItem parts){
		InvGameItem ret = null;
		
		if(parts == null){
			return null;
		}
		// Items with baseItemID 0 count as empty and leave the current part in place.
		if(parts.baseItemID == 0){
			return null;
		}

		// The item previously in this slot is returned so the caller can take it back.
		ret = Equips[(int)parts.baseItem.slot].item_data;
		
		if(parts.baseItem.slot == InvBaseItem.Slot.Weapon){

			//weapon set
			WeaponType = parts.baseItem.weaponType;
			
			for(int i=0;i<ap.Length;i++){
				if(ap[i].slot == parts.baseItem.slot)
					ap[i].Attach(parts);
			}
		}
		else{
		// Body parts take the mesh and materials of the SkinnedMeshRenderer on the item's
		// attachment prefab.
		Equips[(int)parts.baseItem.slot].target_renderer.sharedMesh = 
			parts.baseItem.attachment.GetComponent<SkinnedMeshRenderer>().sharedMesh;

		Equips[(int)parts.baseItem.slot].target_renderer.sharedMaterials = 
			parts.baseItem.attachment.GetComponent<SkinnedMeshRenderer>().sharedMaterials;
		}
		
		Equips[(int)parts.baseItem.slot].item_data = parts;
		
		return ret;
	}

	public InvGameItem AssembleParts(InvGameItem parts){
		InvGameItem ret = null;

		if(parts == null){
			return null;
		}
		
		// The part is recorded in saved data before it is applied, so saved equipment and the
		// visible bot stay in step.
		AudioSource.PlayClipAtPoint(attach_sound,Vector3.zero);

		PlayerData.BotsData.Equips[(int)parts.baseItem.slot] = parts;
		
		ret = AssemblePartsSub(parts);
		
		GetComponent<Battler>().status = CalcBotsStatus(new Battler.Status());
		
		return ret;
		
	}
	
	public Battler.Status CalcBotsStatus(Battler.Status status){
		
		for(int i=0;i<Equips.Length;i++){
			
			if(Equips[i].item_data != null){
				
				// lv becomes level minus 1, and level 0 counts as 1. For example, an amount of 8
				// at level 5 gives 8 + 8*4/4 = 16 defence; attack divides by 6 instead, giving 8 +
				// 32/6 = 13 with integer division.
				int lv = Equips[i].item_data.itemLevel;
				if(lv <= 0) lv = 1;
				lv--;
				
				for(int j=0;j<Equips[i].item_data.baseItem.stats.Count;j++){
					InvStat stat = Equips[i].item_data.baseItem.stats[j];
					switch(stat.id){
						case InvStat.Identifier.Defence:
							status.def += stat.amount + stat.amount * lv/4;	
							break;
						case InvStat.Identifier.Health:
							status.hp += stat.amount  + stat.amount * lv/4;
							status.max_hp += stat.amount  + stat.amount * lv/4;
							break;
						case InvStat.Identifier.Weight:
							// Weight is added flat and ignores item level.
							status.weight += stat.amount;
							break;
						case InvStat.Identifier.Attack:
							status.atk += stat.amount  + stat.amount * lv/6;
							break;
						case InvStat.Identifier.Acc:
							status.acc += stat.amount  + stat.amount * lv/4;
							break;
					}
				}
			}
		}
		
		// The weapon's Attack stat then replaces the summed attack instead of adding to it, so
		// attack from other parts is dropped whenever the weapon carries an Attack stat.
		int index = (int)InvBaseItem.Slot.Weapon;
		//atk weapon only
		if(Equips[index].item_data != null){
			int lv = Equips[index].item_data.itemLevel;
			if(lv <= 0) lv = 1;
			lv--;
			
			for(int i=0;i<Equips[index].item_data.baseItem.stats.Count;i++){
				InvStat stat = Equips[index].item_data.baseItem.stats[i];
				
				if(stat.id != InvStat.Identifier.Attack){
					continue;
				}
				
				status.atk = stat.amount  + stat.amount * lv/6;
			}
		}
		
		return status;
	}
	
	/// <summary>
	/// Keeps at most one skill per SkillManager slot. A later skill replaces an earlier one in the
	/// same slot when its Priority is equal or higher; otherwise the later skill is dropped.
	/// </summary>
	public List<SkillManager.SkillID> CalcSkills(){
		
		skills = new List<SkillManager.SkillID>();
		
		for(int i=0;i<Equips.Length;i++){
			
			if(Equips[i].item_data != null){
				for(int j=0;j<Equips[i].item_data.baseItem.skills.Count;j++){
					
					bool pushed = true;
					
					SkillManager.SkillID temp_id = Equips[i].item_data.baseItem.skills[j];
					
					SkillManager.Skill temp_skill = PermanenceBase<SkillManager>.Instance.skill[(int)temp_id];
					
					for(int k=0;k<skills.Count && pushed;k++){
						
						SkillManager.Skill target_skill = PermanenceBase<SkillManager>.Instance.skill[(int)skills[k]];
						
						if(target_skill.slot == temp_skill.slot){
							
							// Ties go to the later item, so with equal Priority the
							// higher-numbered equipment slot wins.
							if(target_skill.Priority <= temp_skill.Priority){
								skills[k] = temp_id;
								pushed = false;
							}
							else{
								pushed = false;
							}
							
						}
						
					}
					
					if(pushed){
						skills.Add(temp_id);
					}
					
				}
			}
			
		}
		
		return skills;
	}
}
