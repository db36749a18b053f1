/*
 * Clears this object's children, then mounts the given item's attachment as a child; a null item
 * only clears them.
 */
using UnityEngine;

public class AttachPoint : MonoBehaviour {
	public InvBaseItem.Slot slot;

	public void Attach (InvGameItem item) {
		OBJTool.DestroyChildren(this.gameObject);
		
		if(item != null) {
			OBJTool.AddChild(this.gameObject, item.baseItem.attachment);
		}
	}
}
