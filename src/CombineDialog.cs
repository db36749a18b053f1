/*
 * Confirms a combine: Yes empties the source backpack slot and raises the destination item's level
 * by one; either answer closes the dialog.
 */
using UnityEngine;

public class CombineDialog : Dialog {
	//合成時のダイアログ
	
	public UIStorageSlot lslot;
	public UIStorageSlot rslot;
	
	public void Setup(int dest, int src, UIItemStorage storage) {
		lslot.slot = src;
		rslot.slot = dest;
		lslot.storage = storage;
		rslot.storage = storage;
	}
	
	protected override void OnYes() {
		
		PlayerData.data.Backpack[lslot.slot] = null;
		PlayerData.data.Backpack[rslot.slot].itemLevel++;
		
		Destroy(this.gameObject);
	}
	
	protected override void OnNo() {
		Destroy(this.gameObject);
	}
}
