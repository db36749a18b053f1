// The console host: plays Unity's part for the game's scripts. It registers the scenes and prefabs,
// makes the persistent managers, loads a scene, then turns each typed line into a tap, a drag or a
// wait, and runs a frame after it. Art is a blank placeholder.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;
using System.Text;
using System.Text.Json;
using System.Text.Json.Serialization;
using TouchScript.Gestures;
using UnityEngine;
using Object = UnityEngine.Object;

/// <summary>
/// The console host that stands in for Unity: Main reads the scene and save folder, Start builds
/// the world, and Line turns each typed command into one or more frames.
/// </summary>
public static class Host {
	/// <summary>
	/// Options for the inspector data files read in With: public fields are filled, enums are read
	/// by their names, and GameObject and AudioClip values are read from asset names through
	/// AssetConverter.
	/// </summary>
	static readonly JsonSerializerOptions json = new JsonSerializerOptions {
		IncludeFields = true,
		Converters = { new JsonStringEnumConverter(), new AssetConverter<GameObject>(), new AssetConverter<AudioClip>() },
	};

	// dotnet run --project example -- [SCENE] [--save FOLDER]; the folder may also come from SAVE_FOLDER.
	public static void Main(string[] args) {
		int save = Array.IndexOf(args, "--save");
		// When --save is present, the word after it is the folder; otherwise SAVE_FOLDER is used,
		// and failing that "save".
		string folder = save >= 0 ? args[save + 1] : Environment.GetEnvironmentVariable("SAVE_FOLDER") ?? "save";
		// The scene is the first argument that is neither --save nor its folder: for "--save s
		// Field" that is Field, and with no such argument it is Assembly.
		Start(args.Where((a, i) => save < 0 || i < save || i > save + 1).FirstOrDefault() ?? "Assembly", folder);
		string line;
		while ((line = Console.ReadLine()) != null) Line(line);
	}

	public static void Start(string scene, string saveFolder) {
		EngineLoop.Reset();
		// Set before the managers are made, because PlayerData.Awake reads its save from
		// persistentDataPath.
		Application.persistentDataPath = saveFolder;
		Prefabs();
		// Title, Dig and GameOver have no builder, so loading them only prints the scene header.
		Dictionary<string, Action> builders = new Dictionary<string, Action> {
			["Assembly"] = Assembly, ["Field"] = Field, ["Battle"] = () => Battle(false), ["BattleDebug"] = () => Battle(true),
			["Title"] = null, ["Dig"] = null, ["GameOver"] = null,
		};
		// Each registered scene prints "-- scene NAME" and then runs its builder, if it has one.
		foreach (KeyValuePair<string, Action> b in builders)
			EngineLoop.scenes[b.Key] = () => { Console.WriteLine("-- scene " + b.Key); b.Value?.Invoke(); };
		// Needs Prefabs first: it instantiates, by name, the PermanenceManager prefab built there
		// and keeps it over scene loads.
		PermanenceManager.CheckInstance();
		Application.LoadLevel(scene);
		// The loaded scene gets three frames before the first command line is read.
		for (int i = 0; i < 3; i++) EngineLoop.Frame();
	}

	// send OBJECT MESSAGE [ARG] | tap OBJECT | pan OBJECT DX | wait SECONDS | show. OBJECT#N is the
	// Nth (from 0) active object of that name; a clone answers to its prefab's name too.
	public static void Line(string line) {
		// Runs of spaces count as one; an empty line leaves verb empty, prints nothing and still
		// runs the frame at the end.
		string[] w = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
		string verb = w.Length > 0 ? w[0] : "";
		// wait is left out because its second word is a number of seconds, not an object name; a
		// failed lookup leaves target null.
		GameObject target = w.Length > 1 && verb != "wait" ? Find(w[1]) : null;
		// The optional fourth word goes through Arg, so "send X Msg 3" passes the int 3 and a
		// missing fourth word passes null.
		if (verb == "send" && target != null && w.Length > 2) target.SendMessage(w[2], w.Length > 3 ? Arg(w[3]) : null);
		else if (verb == "tap" && target != null) target.SendMessage("OnClick");
		else if (verb == "pan" && target != null && w.Length > 2) {
			// The target must carry a PanGesture, as the Turntable in the Assembly scene does.
			PanGesture pan = target.GetComponent<PanGesture>();
			// DX is a world-space x offset; y and z stay 0.
			pan.WorldDeltaPosition = new Vector3(float.Parse(w[2], CultureInfo.InvariantCulture), 0, 0);
			pan.State = Gesture.GestureState.Changed;
		}
		else if (verb == "wait" && w.Length > 1)
			for (int n = (int)Math.Round(float.Parse(w[1], CultureInfo.InvariantCulture) / Time.deltaTime); n > 1; n--) EngineLoop.Frame();
		else if (verb == "show") Console.Write(Show());
		else if (verb != "") Console.WriteLine("? " + line + (w.Length > 1 && target == null ? " (no such object)" : ""));
		// Every line ends with this one frame, so wait counts it in its total: wait 1 at a
		// deltaTime of 0.02 gives 50 frames, 49 in its loop and this one.
		EngineLoop.Frame();
	}

	/// <summary>
	/// true or false in any letter case becomes a bool, a whole number an int, and anything else
	/// stays a string: "True" gives true, "7" gives 7, "1.5" gives "1.5".
	/// </summary>
	static object Arg(string s) {
		bool b;
		int i;
		if (bool.TryParse(s, out b)) return b;
		return int.TryParse(s, out i) ? (object)i : s;
	}

	static GameObject Find(string name) {
		int hash = name.IndexOf('#');
		// Slot#2 gives the name Slot and the index 2; without # the index is 0.
		int n = hash < 0 ? 0 : int.Parse(name.Substring(hash + 1));
		if (hash >= 0) name = name.Substring(0, hash);
		// Roots are walked in order, each with its own subtree; a name matches itself or itself
		// with the (Clone) suffix that Instantiate adds, and null comes back when fewer than N+1
		// objects match.
		return EngineLoop.Roots().SelectMany(r => r.GetComponentsInChildren<Transform>()).Select(t => t.gameObject).Where(g => g.name == name || g.name == name + "(Clone)").ElementAtOrDefault(n);
	}

	// The renderer's stand-in: the scene's active objects with what a player would see of them.
	public static string Show() {
		// The first line names the loaded scene and the fog color; one line per active object
		// follows.
		StringBuilder sb = new StringBuilder("scene " + Application.loadedLevelName + " fog=" + RenderSettings.fogColor + "\n");
		foreach (GameObject root in EngineLoop.Roots()) Show(root, "", sb);
		return sb.ToString();
	}

	static void Show(GameObject g, string indent, StringBuilder sb) {
		// Returning here also hides the whole subtree of an inactive object.
		if (!g.activeSelf) return;
		List<string> seen = new List<string> { indent + g.name };
		Transform t = g.transform;
		// Only x and y are checked, so an object moved only along z shows no position.
		if (t.localPosition.x != 0 || t.localPosition.y != 0) seen.Add("pos=" + t.localPosition);
		// Only a turn about y shows as a rotation.
		if (t.localEulerAngles.y != 0) seen.Add("rot=" + t.localEulerAngles);
		UILabel label = g.GetComponent<UILabel>();
		if (label != null && !string.IsNullOrEmpty(label.text)) seen.Add("\"" + label.text + "\"");
		UISlider slider = g.GetComponent<UISlider>();
		// Fixed two decimals in the invariant culture, so 0.5 prints as 0.50 on any machine.
		if (slider != null) seen.Add("slider=" + slider.sliderValue.ToString("0.00", CultureInfo.InvariantCulture));
		UISprite sprite = g.GetComponent<UISprite>();
		if (sprite != null) seen.Add("sprite=" + sprite.spriteName + " fill=" + sprite.fillAmount.ToString("0.00", CultureInfo.InvariantCulture));
		Renderer renderer = g.GetComponent<Renderer>();
		// A skinned mesh is shown by its mesh name, any other renderer by its material color.
		if (renderer is SkinnedMeshRenderer skin) seen.Add("mesh=" + (skin.sharedMesh == null ? "none" : skin.sharedMesh.name));
		else if (renderer != null) seen.Add("color=" + renderer.material.color);
		ClipPlayer clip = g.GetComponent<ClipPlayer>();
		// Clip and sound are listed only while they are playing.
		if (clip != null && clip.isPlaying) seen.Add("anim=" + clip.clipName);
		Light light = g.GetComponent<Light>();
		if (light != null) seen.Add("light=" + light.color);
		AudioSource audio = g.GetComponent<AudioSource>();
		if (audio != null && audio.isPlaying) seen.Add("sound=" + audio.clip.name);
		sb.AppendLine(string.Join(" ", seen));
		// Children follow their parent, two more spaces in per level.
		for (int i = 0; i < t.childCount; i++) Show(t.GetChild(i).gameObject, indent + "  ", sb);
	}

	// A component gets the inspector values of the Resources data file named after its type.
	static GameObject With(GameObject go, params Type[] types) {
		// Types are added in the order given, and each gets its data right after AddComponent,
		// before the next type is added.
		foreach (Type type in types) {
			Component c = go.AddComponent(type);
			TextAsset data = Resources.Load(type.Name) as TextAsset;
			// A type without a data file keeps its field defaults.
			if (data == null) continue;
			foreach (JsonProperty p in JsonDocument.Parse(data.text).RootElement.EnumerateObject()) {
				// Each key must name a public field of the type; values are converted with the
				// json options above, so asset names become assets.
				FieldInfo f = type.GetField(p.Name);
				f.SetValue(c, p.Value.Deserialize(f.FieldType, json));
			}
		}
		return go;
	}

	static GameObject Obj(string name, GameObject parent, params Type[] types) {
		GameObject go = new GameObject(name);
		if (parent != null) go.transform.parent = parent.transform;
		return With(go, types);
	}

	static GameObject Prefab(string name, params Type[] types) {
		// The components and their data go onto the object that EngineLoop.Prefab gives for the
		// name.
		return With(EngineLoop.Prefab(name), types);
	}

	static T Get<T>(GameObject go) { return go.GetComponent<T>(); }

	static GameObject Label(string name, GameObject parent, string text) {
		GameObject go = Obj(name, parent, typeof(UILabel));
		Get<UILabel>(go).text = text;
		return go;
	}

	static void Buttons(GameObject parent, params string[] names) {
		// One empty child per name, all under a child called Buttons.
		GameObject buttons = Obj("Buttons", parent);
		foreach (string n in names) Obj(n, buttons);
	}

	static UIStorageSlot Slot(GameObject go) {
		// The Label child is where UIStorageSlot.Update writes the item's name and level.
		Obj("Label", go, typeof(UILabel));
		return Get<UIStorageSlot>(With(go, typeof(UIStorageSlot)));
	}

	static AnimationClip Clip(string name, float length, bool loop, params (string fn, float time)[] events) {
		AnimationClip clip = new AnimationClip { name = name, length = length, loop = loop };
		// Each event is a function name and a time in seconds; Effect puts EndAnimation at its
		// clip's full length, so it fires as the clip ends.
		foreach ((string fn, float time) e in events) clip.events.Add(new AnimationEvent { functionName = e.fn, time = e.time });
		return clip;
	}

	// An effect that removes itself when its clip ends.
	static GameObject Effect(string name, float length) {
		GameObject go = Prefab(name, typeof(DamageCounter), typeof(Animation));
		Animation anim = Get<Animation>(go);
		anim.clip = Clip(name, length, false, ("EndAnimation", length));
		anim.clips = new[] { anim.clip };
		return go;
	}

	static void Prefabs() {
		foreach (string name in new[] { "Beetle", "Mantis" }) {
			// Both creatures share these clips: a looping Idle, an Attack whose AttackImpact event
			// fires halfway, at 0.4 of 0.8 seconds, and Dead.
			Animation anim = Get<Animation>(Prefab(name, typeof(CreatureChild), typeof(Animation)));
			anim.playAutomatically = false;
			anim.clips = new[] { Clip("Idle", 1, true), Clip("Attack", 0.8f, false, ("AttackImpact", 0.4f)), Clip("Dead", 1, false) };
		}
		// All the managers sit on one prefab, so one CheckInstance makes every PermanenceBase
		// manager, and each Instance then finds its own by type.
		Prefab("PermanenceManager", typeof(InvDatabase), typeof(PlayerData), typeof(SceneManager), typeof(SkillManager),
			typeof(EnemyDatabase), typeof(TutorialDatabase), typeof(DigDatabase), typeof(Localization));

		GameObject p = Prefab("Dialog", typeof(Dialog));
		Obj("Label", p, typeof(UILabel));
		// Dialog.Create looks these up as Buttons/Ok, Buttons/Yes and Buttons/No, and finds its
		// text through the Label.
		Buttons(p, "Ok", "Yes", "No");
		// SequenceModel.Create instantiates this and writes each message into its Label.
		Obj("Label", Prefab("Tutorial", typeof(SequenceModel)), typeof(UILabel));
		// The backpack slot template: Slot adds its Label and UIStorageSlot to this object itself.
		Slot(EngineLoop.Prefab("Slot"));

		p = Prefab("DTapDialog", typeof(DTapDialog));
		// The dialogs get their slots and labels wired by field rather than found by name.
		Get<DTapDialog>(p).ref_item_name = Get<UILabel>(Obj("Name", p, typeof(UILabel)));
		Get<DTapDialog>(p).ref_slot = Slot(Obj("Item", p));
		Buttons(p, "Equip", "Sell", "Cancel");
		p = Prefab("SwapDialog", typeof(SwapDialog));
		Get<SwapDialog>(p).lslot = Slot(Obj("First", p));
		Get<SwapDialog>(p).rslot = Slot(Obj("Second", p));
		Buttons(p, "Swap", "Combine", "Cancel");
		p = Prefab("CombineDialog", typeof(CombineDialog));
		Label("Label", p, "Combine?");
		Get<CombineDialog>(p).lslot = Slot(Obj("Consumed", p));
		Get<CombineDialog>(p).rslot = Slot(Obj("LevelUp", p));
		Buttons(p, "Yes", "No");

		p = Prefab("Bots", typeof(Bots), typeof(BotsAssembly), typeof(Animator), typeof(AudioSource));
		Animator animator = Get<Animator>(p);
		animator.defaultState = "Idle";
		// The four attacks last 0.6 s with their impact at 0.3 s; Idle loops and fires OnNeutral
		// at its start; Guard fires GuardIn at its start and GuardOut at its end.
		animator.clips = new[] { "PunchR", "Slush", "Shoot", "Kick" }.Select(n => Clip(n, 0.6f, false, ("AttackImpact", 0.3f)))
			.Concat(new[] { Clip("Idle", 1, true, ("OnNeutral", 0)), Clip("Guard", 0.8f, false, ("GuardIn", 0), ("GuardOut", 0.8f)),
				Clip("Search", 4, false), Clip("Knockback", 1, false), Clip("Lose", 1, false) }).ToArray();
		Get<AudioSource>(p).playOnAwake = false;
		GameObject body = Obj("p01", p);
		// Skinned renderers named after the body values of Slot, so Show lists each part's mesh.
		foreach (string n in new[] { "Head", "Torso", "Arm", "Leg" }) Obj(n, body, typeof(SkinnedMeshRenderer));
		// The weapon attaches at Hand, which is marked with the Weapon slot.
		Get<AttachPoint>(Obj("Hand", p, typeof(AttachPoint))).slot = InvBaseItem.Slot.Weapon;
		Prefab("Creature", typeof(Creature));

		// The damage counter lasts 1.5 s and has a Label for its text; the other effects last 0.5
		// s.
		Obj("Label", Effect("DamageCounter", 1.5f), typeof(UILabel));
		foreach (string n in new[] { "Knockback", "SparkS", "SparkSG" }) Effect(n, 0.5f);
		p = Prefab("SkillButton", typeof(SkillButton));
		Get<SkillButton>(p).icon = Get<UISprite>(Obj("Icon", p, typeof(UISprite)));
		Get<SkillButton>(p).interval = Get<UISprite>(Obj("Interval", p, typeof(UISprite)));
	}

	static GameObject Spawn(string prefab, GameObject parent) {
		// Loads a prefab by name and instantiates it, so Find knows the copy by the prefab's name
		// as well.
		GameObject go = (GameObject)Object.Instantiate(Resources.Load(prefab));
		if (parent != null) go.transform.parent = parent.transform;
		return go;
	}

	static void Status(GameObject parent, Type type, params string[] labels) {
		GameObject panel = Obj("Status", parent, type);
		foreach (string n in labels) Obj(n, panel, typeof(UILabel));
		// The labels must include HP: the Bar slider goes under the HP label, and Find gives null
		// without it.
		Obj("Bar", panel.transform.Find("HP").gameObject, typeof(UISlider));
	}

	static void Assembly() {
		GameObject anchor = Obj("Anchor", null);
		// The backpack builds its slots from the Slot prefab.
		Get<UIItemStorage>(Obj("Backpack", anchor, typeof(UIItemStorage))).template = (GameObject)Resources.Load("Slot");
		Obj("WeaponPanel", anchor);
		Status(anchor, typeof(StatusInterface), "HP", "Metals", "ATK", "DEF", "ACC", "Weight");
		// The robot stands on the Turntable, whose PanGesture the pan command drives.
		GameObject bots = Spawn("Bots", Obj("Turntable", null, typeof(PanGesture), typeof(RotateBots)));
		// AssemblyInterface works on the spawned robot's BotsAssembly, not the prefab's.
		Get<AssemblyInterface>(Obj("AssemblyInterface", anchor, typeof(AssemblyInterface))).ref_assembly = Get<BotsAssembly>(bots);
		Obj("AsssembleDebug", null, typeof(AsssembleDebug));
	}

	static void Field() {
		GameObject anchor = Obj("Anchor", null);
		Get<FieldInterface>(Obj("FieldInterface", null, typeof(FieldInterface))).Anchor2D = anchor;
		Obj("FieldDatabase", null, typeof(FieldDatabase));
		GameObject attacher = Obj("FieldAttacher", null, typeof(FieldAttacher));
		Obj("MainLight", attacher, typeof(Light));
		Get<Renderer>(Obj("Skybox", attacher, typeof(Renderer))).material = new Material { name = "Sky" };
		Obj("Field", attacher);
		GameObject cuts = Obj("Cuts", anchor, typeof(Cuts));
		Status(Obj("Menu", cuts), typeof(StatusInterface), "HP", "Metals", "ATK", "DEF", "ACC", "Weight");
		GameObject adventure = Obj("Adventure", cuts, typeof(AdventureCut));
		Obj("Bar", Obj("ExploreProgress", adventure, typeof(ExploreProgress)), typeof(UISlider));
		// The adventure cut starts hidden.
		adventure.SetActive(false);
		GameObject bots = Spawn("Bots", null);
		With(bots, typeof(EquipPlayer), typeof(BotsStateManager), typeof(BotsFirstAnime));
		// Field's robot gets more components, with their data files, than Assembly's; pausename is
		// set after With, so it wins over any value from a data file.
		Get<BotsFirstAnime>(bots).pausename = "Idle";
		Obj("FieldDebug", null, typeof(FieldDebug));
	}

	// BattleDebug is Battle with DebugSetupBattler in SetupBattler's place.
	static void Battle(bool debug) {
		GameObject anchor = Obj("Anchor", null);
		BattleCuts battleCuts = Get<BattleCuts>(Obj("BattleCuts", null, typeof(BattleCuts)));
		Obj("FieldDatabase", null, typeof(FieldDatabase));
		GameObject cuts = Obj("Cuts", anchor, typeof(Cuts));
		GameObject battle = Obj("Battle", cuts);
		Status(battle, typeof(BattleStatusInterface), "HP", "ATK", "DEF", "ACC", "Weight");
		Get<SkillButtons>(Obj("SkillButtons", battle, typeof(SkillButtons))).template = (GameObject)Resources.Load("SkillButton");
		GameObject win = Obj("Win", cuts);
		battleCuts.getmetal = Obj("GetMetal", win, typeof(UILabel));
		win.SetActive(false);
		GameObject lose = Obj("Lose", cuts);
		Label("Message", lose, "LOSE");
		lose.SetActive(false);

		// debug picks only the setup component; the rest of the scene is the same either way.
		GameObject panel = Obj("FightPanel", null, debug ? typeof(DebugSetupBattler) : typeof(SetupBattler));
		Obj("BattlerL", panel);
		Obj("BattlerR", panel);
		GameObject fight = Obj("Fight", panel, typeof(Fight), typeof(Animation));
		Get<Fight>(fight).battle_interface = battleCuts;
		Get<Animation>(fight).clip = Clip("Fight", 1, false, ("FightDirectionEnd", 1));
		Get<Animation>(fight).clips = new[] { Get<Animation>(fight).clip };
		// The setup component gets the prefabs themselves, not instances.
		GameObject bots = (GameObject)Resources.Load("Bots"), creature = (GameObject)Resources.Load("Creature");
		if (debug) {
			DebugSetupBattler setup = Get<DebugSetupBattler>(panel);
			setup.ref_bots = bots;
			setup.ref_creature = creature;
			setup.DebugEnemyIdx = 1;
			setup.DebugLevel = 1;
			// Debug equipment given as catalogue ids, each at level 1 through InvGameItem's
			// default.
			setup.DebugEquip = new[] { 9, 2, 3, 4, 10 }.Select(id => new InvGameItem(id)).ToArray();
		}
		else {
			Get<SetupBattler>(panel).ref_bots = bots;
			Get<SetupBattler>(panel).ref_creature = creature;
		}
		// The fight panel starts hidden and is handed to BattleCut.
		panel.SetActive(false);
		Get<BattleCut>(Obj("BattleCut", null, typeof(BattleCut))).FightPanel = panel;

		// The manager's object also carries the Camera it is given as ref_camera.
		DamageCounterManager counters = Get<DamageCounterManager>(Obj("DamageCounterManager", anchor, typeof(DamageCounterManager), typeof(Camera)));
		counters.template = (GameObject)Resources.Load("DamageCounter");
		counters.knockback = (GameObject)Resources.Load("Knockback");
		counters.ref_camera = Get<Camera>(counters.gameObject);
		Get<HitmarkManager>(Obj("HitmarkManager", null, typeof(HitmarkManager))).hitmark =
			new[] { (GameObject)Resources.Load("SparkS"), (GameObject)Resources.Load("SparkSG") };
		GameObject music = Obj("BGMManager", null, typeof(AudioSource), typeof(BGMManager));
		// BGMManager.ChangeBGM indexes this array: 0 plays battle, 1 plays victory and a negative
		// number stops; the AudioSource starts on battle.
		Get<BGMManager>(music).bgm = new[] { new AudioClip { name = "battle" }, new AudioClip { name = "victory" } };
		Get<AudioSource>(music).clip = Get<BGMManager>(music).bgm[0];
		Obj("DebugBattle", null, typeof(DebugBattle));
	}

	// Names in the data stand for assets: a registered prefab, or a blank placeholder made for the
	// name (a mesh of that name); an audio clip of that name.
	class AssetConverter<T> : JsonConverter<T> where T : Object {
		public override T Read(ref Utf8JsonReader reader, Type type, JsonSerializerOptions options) {
			string name = reader.GetString();
			// An audio clip is always a fresh placeholder named after the text, never a lookup.
			if (typeof(T) == typeof(AudioClip)) return (T)(Object)new AudioClip { name = name };
			Object asset = Resources.Load(name);
			// An unknown name becomes a new prefab with a SkinnedMeshRenderer whose mesh carries
			// the name, which Show prints as mesh=NAME.
			if (asset == null) {
				asset = Prefab(name, typeof(SkinnedMeshRenderer));
				Get<SkinnedMeshRenderer>((GameObject)asset).sharedMesh = new Mesh { name = name };
			}
			return (T)asset;
		}

		public override void Write(Utf8JsonWriter writer, T value, JsonSerializerOptions options) {
			// Only reading is supported; With only deserializes.
			throw new NotSupportedException();
		}
	}
}
