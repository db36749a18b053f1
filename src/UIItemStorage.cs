using UnityEngine;

/// <summary>
/// The backpack panel: one slot, made from the template, for each backpack entry.
/// </summary>
public class UIItemStorage : MonoBehaviour {
	
	public enum Mode{
		Equip,
		Sell,
		Smith,
	}
	
	public Mode mode;
	public GameObject template;
	
	void Start(){
		Reflesh();
	}
	
	public InvGameItem GetItem(int slot){
		return PlayerData.data.Backpack[slot];
	}
	
	/// <summary>
	/// Rebuilds the slots after the backpack has changed.
	/// </summary>
	public void Reflesh(){
		OBJTool.DestroyChildren(gameObject);
		
		for(int i=0;i<PlayerData.data.Backpack.Count;i++){
			GameObject go = OBJTool.AddChild(gameObject, template);
			go.name = "Slot" + i.ToString();
			
			UIStorageSlot storage_slot = go.GetComponent<UIStorageSlot>();
			storage_slot.slot = i;
			storage_slot.storage = this;
		}
	}
}
