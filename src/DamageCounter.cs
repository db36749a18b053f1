/*
 * Destroys the whole game object, not only this component, so the counter's label goes with it.
 */
using UnityEngine;

//演出終了時に自身を削除する
public class DamageCounter : MonoBehaviour {
	public void EndAnimation() {
		Destroy(this.gameObject);
	}
}
