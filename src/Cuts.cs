using UnityEngine;

/// <summary>
/// Each child panel is a cut; MoveCut shows one and hides the others.
/// </summary>
public class Cuts : Singleton<Cuts> {
	
	public void MoveCut(int no){
		for(int i=0;i<transform.childCount;i++){
			transform.GetChild(i).gameObject.SetActive(i == no);
		}
	}
}
