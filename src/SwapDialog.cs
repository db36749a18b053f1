/*
 * Shows two storage slots and forwards a swap, combine or cancel choice to the first slot, then
 * closes.
 */
using UnityEngine;

public class SwapDialog : MonoBehaviour {
	
	public UIStorageSlot lslot;
	public UIStorageSlot rslot;
	
	UIStorageSlot mSlot;
	
	void Awake() {
	}
	
	public void Setup(UIStorageSlot item_slot, UIStorageSlot item2_slot, UIItemStorage storage) {
		lslot.slot = item_slot.slot;
		lslot.storage = item_slot.storage;
		rslot.slot = item2_slot.slot;
		rslot.storage = item2_slot.storage;
		
		// Combine is hidden unless both items have the same level, so only equal-level items can
		// be combined from this dialog.
		if(lslot.storage.GetItem(lslot.slot).itemLevel != rslot.storage.GetItem(rslot.slot).itemLevel) {
			transform.Find("Buttons/Combine").gameObject.SetActive(false);
		}
		
		// Only the first slot receives the choice, so the handlers below act through it.
		mSlot = item_slot;
	}
	
	void OnSwap() {
		mSlot.OnReqSwap();
		Destroy(this.gameObject);
	}
	
	void OnCombine() {
		mSlot.OnCombine();
		Destroy(this.gameObject);
	}
	
	void OnCancel() {
		mSlot.OnCancel();
		Destroy(this.gameObject);
	}
}
