/*
 * Spawns a damage label under this object at a world position mapped into UI coordinates, and
 * spawns a knockback effect on request.
 */
using UnityEngine;

//DamageCounterPrefabを生成してダメージを表示する
public class DamageCounterManager : Singleton<DamageCounterManager> {
	public GameObject template;
	public GameObject knockback;
	public Camera ref_camera;

	//ダメージを要求
	public void RequestDamage(int dmg, Vector3 pos) {
		GameObject go = NGUITools.AddChild(this.gameObject, template);
		
		//位置を画面座標系から内部座標系に変換する
		Vector3 nguipos = new Vector3(0,0,0);
		Vector3 vpos = ref_camera.camera.WorldToViewportPoint(pos);
		// Viewport values run 0 to 1 and are scaled to a 640 by 1136 area centred on zero;
		// viewport x 0.75 gives 160.
		nguipos.x = vpos.x * 640.0f - 320.0f;
		nguipos.y = vpos.y * 1136.0f - 568.0f;
		
		go.transform.localPosition = nguipos;
		
		//数字を変える
		UILabel ui = go.GetComponentInChildren<UILabel>();
		// Zero or negative damage shows MISS instead of a number.
		if(dmg > 0) {
			ui.text = dmg.ToString();
		}
		else {
			ui.text = "MISS";
		}
	}
	
	public void RequestKnockback(Vector3 pos) {
		NGUITools.AddChild(this.gameObject, knockback);
	}
}
