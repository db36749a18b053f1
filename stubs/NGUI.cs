// Stand-in for NGUI, the UI kit: the widget values the scripts set, NGUITools.AddChild and
// Localization (key = value lines from the Resources folder's <language>.txt).
using System.Collections.Generic;
using UnityEngine;

public class UILabel : MonoBehaviour {
	public string text;
}

public class UISlider : MonoBehaviour {
	public float sliderValue;
}

public class UISprite : MonoBehaviour {
	public string spriteName;
	public float fillAmount = 1;
}

public static class NGUITools {
	/// <summary>
	/// Unlike NGUI's AddChild, which also resets rotation and scale and copies the parent's layer,
	/// this stub sets only the parent and the local position.
	/// </summary>
	public static GameObject AddChild(GameObject parent, GameObject prefab) {
		GameObject go = (GameObject)Object.Instantiate(prefab);
		go.transform.parent = parent.transform;
		go.transform.localPosition = Vector3.zero;
		return go;
	}
}

public class Localization : MonoBehaviour {
	static Localization mInstance;
	string mLanguage = "English";
	Dictionary<string, string> mDictionary;

	public static Localization instance {
		get {
			if (mInstance == null) mInstance = (Localization)FindObjectOfType(typeof(Localization));
			return mInstance;
		}
	}

	public string currentLanguage {
		get { return mLanguage; }
		set { mLanguage = value; mDictionary = null; }
	}

	// An unknown key comes back as itself.
	public static string Localize(string key) {
		Localization loc = instance;
		if (loc.mDictionary == null) {
			loc.mDictionary = new Dictionary<string, string>();
			TextAsset asset = Resources.Load(loc.mLanguage) as TextAsset;
			if (asset != null) {
				foreach (string line in asset.text.Split('\n')) {
					int i = line.IndexOf('=');
					if (i > 0) loc.mDictionary[line.Substring(0, i).Trim()] = line.Substring(i + 1).Trim();
				}
			}
		}
		string value;
		return loc.mDictionary.TryGetValue(key, out value) ? value : key;
	}
}
