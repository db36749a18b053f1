using UnityEngine;

/// <summary>
/// A manager kept over scene loads. Instance makes the managers first when none exist yet.
/// </summary>
public class PermanenceBase<T> : Singleton<T> where T : MonoBehaviour {
	
	public static new T Instance{
		get{
			PermanenceManager.CheckInstance();
			return Singleton<T>.Instance;
		}
	}
}
