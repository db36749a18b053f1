using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// One backpack entry, showing its item's name and level. A tap opens DTapDialog in Equip and Sell
/// mode; in Smith mode the first tapped slot is held and a tap on a second opens SwapDialog for the
/// pair.
/// </summary>
public class UIStorageSlot : MonoBehaviour {
	
	public int slot;
	public UIItemStorage storage;
	
	private static UIStorageSlot held;
	private UIStorageSlot pair;
	
	private InvGameItem Item{
		get{ return storage.GetItem(slot); }
	}
	
	void Update(){
		InvGameItem item = Item;
		GetComponentInChildren<UILabel>().text = item == null ? "" : item.name + " Lv" + item.itemLevel.ToString();
	}
	
	void OnClick(){
		if(Item == null) return;
		
		if(storage.mode != UIItemStorage.Mode.Smith){
			OpenDialog("DTapDialog").GetComponent<DTapDialog>().Setup(this, Item);
		}
		else if(held == null || held == this){
			held = this;
		}
		else{
			held.pair = this;
			OpenDialog("SwapDialog").GetComponent<SwapDialog>().Setup(held, this, storage);
		}
	}
	
	private GameObject OpenDialog(string name){
		return NGUITools.AddChild(GameObject.Find("Anchor"), (GameObject)Resources.Load(name));
	}
	
	/// <summary>
	/// The part it replaces on the robot takes its backpack place.
	/// </summary>
	public void OnEquip(){
		BotsAssembly assembly = (BotsAssembly)FindObjectOfType(typeof(BotsAssembly));
		PlayerData.data.Backpack[slot] = assembly.AssembleParts(Item);
	}
	
	public void OnSell(){
		PermanenceBase<PlayerData>.Instance.AddToken(Item.baseItem.price);
		PlayerData.data.Backpack.RemoveAt(slot);
		storage.Reflesh();
	}
	
	/// <summary>
	/// Swaps this held slot's entry with the pair's.
	/// </summary>
	public void OnReqSwap(){
		List<InvGameItem> backpack = PlayerData.data.Backpack;
		InvGameItem temp = backpack[slot];
		backpack[slot] = backpack[pair.slot];
		backpack[pair.slot] = temp;
		OnCancel();
	}
	
	/// <summary>
	/// This held slot's item is consumed and the pair's item gains a level.
	/// </summary>
	public void OnCombine(){
		OpenDialog("CombineDialog").GetComponent<CombineDialog>().Setup(pair.slot, slot, storage);
		OnCancel();
	}
	
	public void OnCancel(){
		held = null;
	}
}
