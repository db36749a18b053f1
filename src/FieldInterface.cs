/*
 * Handles the field menu. On Start it shows the first unseen tutorial of two, and its button
 * handlers select a field, start a hunt, or offer paid repair or digging through yes/no dialogs.
 * need_token is set before a dialog opens and spent by the matching callback, so the callback
 * charges the amount the dialog showed.
 */
using UnityEngine;

public class FieldInterface : Singleton<FieldInterface> {
	
	private const int tutorial_bots_direction = 1;
	private const int tutorial_field_explain = 3;
	
	private int selecting_field;
	
	private int need_token;

	public GameObject Anchor2D;

	// Use this for initialization
	void Awake () {
		PermanenceManager.CheckInstance();
	}
	
	void Start () {
		
		// Only one tutorial shows per visit; the field explanation waits until DidTutorial no
		// longer returns 0 for the bot direction tutorial.
		if(PermanenceBase<PlayerData>.Instance.DidTutorial(tutorial_bots_direction) == 0){
			SequenceModel.Create(tutorial_bots_direction,Anchor2D.transform);
		}
		else if(PermanenceBase<PlayerData>.Instance.DidTutorial(tutorial_field_explain) == 0){
			SequenceModel.Create(tutorial_field_explain,Anchor2D.transform);
		}
		
	}
	
	public void OnHokyuu(){
		// Damage is max_hp minus hp, so zero means there is nothing to repair.
		int hp = PlayerData.BotsData.Damage();
		
		if(hp == 0){
			Dialog.Create(Localization.Localize("enough_hp"), GameObject.Find("Anchor").transform,null,Dialog.Type.Ok);
			
			return;
		}
		
		// Cost is a third of the missing hp plus one, by integer division: 10 missing hp costs 4
		// metals.
		need_token = hp/3 + 1;
		
		// Repair is refused when the cost equals or exceeds the metals held, so holding the exact
		// amount is not enough.
		if(need_token >= PlayerData.data.Metals){
			Dialog.Create(Localization.Localize("not_enough_token"), GameObject.Find("Anchor").transform,null,Dialog.Type.Ok);
			
			return;
		}
		
		Dialog.Create(Localization.Localize("metal_accept_hp") +
			Localization.Localize("metal_accept_prefix") + need_token.ToString() + 
			Localization.Localize("metal_accept_suffix"), GameObject.Find("Anchor").transform,HokyuuCallback,Dialog.Type.YesNo);
		
	}
	
	public void OnFieldList(int no){
		//no == field id
		
		selecting_field = no;
		Singleton<FieldAttacher>.Instance.RequestField(no);
	}
	
	/// <summary>
	/// Hunting uses the field last chosen in OnFieldList, or 0 if none was chosen, and moves to cut
	/// 1.
	/// </summary>
	public void OnHuntStart(){

		PlayerData.data.HuntingField = selecting_field;
		
		Singleton<Cuts>.Instance.MoveCut(1);
	}
	
	public void OnDigStart(){
		
		PlayerData.data.HuntingField = selecting_field;
		
		FieldDatabase.FieldData field_data = Singleton<FieldDatabase>.Instance.datas[selecting_field];
	
		need_token = field_data.dig_price;
		
		if(PermanenceBase<PlayerData>.Instance.CheckToken(field_data.dig_price)){
			
			Dialog.Create(
				Localization.Localize("metal_accept_prefix") + field_data.dig_price.ToString() + 
				Localization.Localize("metal_accept_suffix"), GameObject.Find("Anchor").transform,DigStartCallBack,Dialog.Type.YesNo);
			
			
		}
		else{
			Dialog.Create(Localization.Localize("not_enough_token"), GameObject.Find("Anchor").transform,null,Dialog.Type.Ok);
		}
	}
	
	public void DigStartCallBack(Dialog.Ret ret){
		if(ret == Dialog.Ret.OK){
			// The dig price is deducted only when the player confirms, just before the Dig scene
			// loads.
			PermanenceBase<PlayerData>.Instance.AddToken(-need_token);
			PermanenceBase<SceneManager>.Instance.ChangeScene("Dig");
		}
	}
	
	
	public void HokyuuCallback(Dialog.Ret ret){
		if(ret == Dialog.Ret.OK){
			
			PermanenceBase<PlayerData>.Instance.AddToken(-need_token);
			
			// Confirming restores hp to the stored max_hp.
			PlayerData.BotsData.hp = PlayerData.BotsData.max_hp;
		}
	}
}
