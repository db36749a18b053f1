/*
 * Manager that survives scene loads and switches the loaded scene by name.
 */
using UnityEngine;

public class SceneManager : PermanenceBase<SceneManager> {
	
	public void ChangeScene(string name){
		Application.LoadLevel(name);
	}
}
