/*
 * Rebuilds the visible field. RequestField swaps the child under Field for the field's prefab and
 * tints the fog, main light and sky by the field's time of day. Start finds the light and sky
 * first, then applies the saved hunting field.
 */
using UnityEngine;

public class FieldAttacher : Singleton<FieldAttacher> {

	Light MainLight;
	Material SkyMaterial;
	
	// Use this for initialization
	void Start () {
	
		MainLight = transform.Find("MainLight").GetComponent<Light>();
		SkyMaterial = transform.Find("Skybox").gameObject.renderer.material;
		
		RequestField(PlayerData.data.HuntingField);
	
	}
	
	public void RequestField(int no){
		
		Color color_Sun = new Color(0.57f,0.57f,0.57f,1);
		Color color_Fog	= new Color(0.34901962f,0.8352941f,0.93333334f,1);
		
		FieldDatabase.FieldData field_data = Singleton<FieldDatabase>.Instance.datas[no];
		
		OBJTool.DestroyChildren(transform.Find("Field").gameObject);
		
		OBJTool.AddChild(transform.Find("Field").gameObject,field_data.prefab);
		
		//背景とかフォグとかフィールドとか
		switch(field_data.time){
			// NOON and any other time keep the default sun and fog colours; SUN_SET uses one
			// reddish colour for both.
			default:
				break;
				
			case FieldDatabase.TIME.SUN_SET:
				color_Sun = new Color(0.75f,0.459f,0.459f,1);
				color_Fog = color_Sun;
				break;
			
		}
		
		RenderSettings.fogColor = color_Fog;
		
		MainLight.color = color_Sun;
		SkyMaterial.color = color_Sun;
	}
	
}
