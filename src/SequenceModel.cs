using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// The tutorial panel: each tap shows the tutorial's next message; after the last it destroys itself.
/// </summary>
public class SequenceModel : MonoBehaviour {
	
	private List<TutorialDatabase.Sequence> seqs;
	private int index;
	
	public static GameObject Create(int id, Transform parent){
		GameObject go = NGUITools.AddChild(parent.gameObject, (GameObject)Resources.Load("Tutorial"));
		SequenceModel model = go.GetComponent<SequenceModel>();
		model.seqs = PermanenceBase<TutorialDatabase>.Instance.datas[id].seqs;
		model.Show();
		return go;
	}
	
	void OnClick(){
		index++;
		if(index >= seqs.Count){
			Destroy(this.gameObject);
			return;
		}
		Show();
	}
	
	private void Show(){
		GetComponentInChildren<UILabel>().text = seqs[index].GetLocalized();
	}
}
