/*
 * Instantiates, unrotated at a world position, the prefab whose array index equals the enum value,
 * so the array order must follow the enum.
 */
using UnityEngine;

public class HitmarkManager : Singleton<HitmarkManager> {
	public enum Hitmark {
		SPARK_S,
		SPARK_S_G,
	}
	public GameObject[] hitmark;

	public void RequestMark(Hitmark type, Vector3 pos) {
		Instantiate(hitmark[(int)type], pos, Quaternion.identity);
	}
}
