using UnityEngine;

public static class PermanenceManager {
	
	private static GameObject managers;
	
	/// <summary>
	/// Instantiates the managers' prefab once and keeps it over scene loads.
	/// </summary>
	public static void CheckInstance(){
		if(managers == null){
			managers = (GameObject)Object.Instantiate(Resources.Load("PermanenceManager"));
			Object.DontDestroyOnLoad(managers);
		}
	}
}
