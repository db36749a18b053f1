using UnityEngine;

/// <summary>
/// Instance is the loaded scene's T, found on first use and found again once the old one is destroyed.
/// </summary>
public class Singleton<T> : MonoBehaviour where T : MonoBehaviour {
	
	private static T instance;
	
	public static T Instance{
		get{
			if(instance == null){
				instance = (T)FindObjectOfType(typeof(T));
			}
			return instance;
		}
	}
}
