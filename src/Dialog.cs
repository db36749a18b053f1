using UnityEngine;

/// <summary>
/// A message with an OK button, or with Yes and No. Either closes it.
/// </summary>
public class Dialog : MonoBehaviour {
	
	public enum Type{
		Ok,
		YesNo,
	}
	
	public enum Ret{
		OK,
		Cancel,
	}
	
	public delegate void Callback(Ret ret);
	
	private Callback callback;
	
	/// <summary>
	/// callback may be null.
	/// </summary>
	public static Dialog Create(string text, Transform parent, Callback callback, Type type){
		GameObject go = NGUITools.AddChild(parent.gameObject, (GameObject)Resources.Load("Dialog"));
		go.GetComponentInChildren<UILabel>().text = text;
		go.transform.Find("Buttons/Ok").gameObject.SetActive(type == Type.Ok);
		go.transform.Find("Buttons/Yes").gameObject.SetActive(type == Type.YesNo);
		go.transform.Find("Buttons/No").gameObject.SetActive(type == Type.YesNo);
		
		Dialog dialog = go.GetComponent<Dialog>();
		dialog.callback = callback;
		return dialog;
	}
	
	protected virtual void OnYes(){
		Close(Ret.OK);
	}
	
	protected virtual void OnNo(){
		Close(Ret.Cancel);
	}
	
	private void Close(Ret ret){
		if(callback != null) callback(ret);
		Destroy(this.gameObject);
	}
}
