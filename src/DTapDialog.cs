/*
 * Shows an item's name and slot, forwards the equip, sell or cancel choice to the slot passed to
 * Setup, then closes; Setup must run before any choice.
 */
using UnityEngine;

public class DTapDialog : MonoBehaviour {
	
	public UIStorageSlot ref_slot;
	public UILabel ref_item_name;
	
	UIStorageSlot mSlot;
	
	void Awake() {
	}
	
	public void Setup(UIStorageSlot item_slot, InvGameItem item) {
		mSlot = item_slot;
		ref_slot.slot = item_slot.slot;
		ref_slot.storage = item_slot.storage;
		ref_item_name.text = item.name;
	}
	
	void OnEquip() {
		mSlot.OnEquip();
		Destroy(this.gameObject);
	}
	
	void OnSell() {
		mSlot.OnSell();
		Destroy(this.gameObject);
	}
	
	void OnCancel() {
		mSlot.OnCancel();
		Destroy(this.gameObject);
	}
}
