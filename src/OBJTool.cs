/*
 * Scene-tree helpers: DestroyChildren removes every child of an object, and AddChild hands
 * instancing to NGUITools.
 */
using UnityEngine;

public static class OBJTool {
	
	public static void DestroyChildren(GameObject parent){
		for(int i=parent.transform.childCount-1;i>=0;i--){
			Object.Destroy(parent.transform.GetChild(i).gameObject);
		}
	}
	
	public static GameObject AddChild(GameObject parent, GameObject prefab){
		return NGUITools.AddChild(parent, prefab);
	}
}
