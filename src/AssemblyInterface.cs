/*
 * Runs the bot-assembly screen. On start it may open a tutorial sequence, then equips the
 * displayed bot with the saved equipment. Its message handlers save and change scene, move a
 * detached weapon into the backpack, or show and hide the backpack and weapon panels and set the
 * storage mode. The panels are looked up by name in Awake, so they must exist when the scene
 * loads.
 */
using UnityEngine;

public class AssemblyInterface : NavigatorInterface {
	GameObject backpack;
	GameObject weapon;
	UIItemStorage storage;
	
	public BotsAssembly ref_assembly;
	
	void Awake() {
		backpack = GameObject.Find("Backpack");
		weapon = GameObject.Find("WeaponPanel");
		storage = backpack.GetComponent<UIItemStorage>();
	}
	
	// Use this for initialization
	void Start () {

            if(PermanenceBase<PlayerData>.Instance.DidTutorial (0) == 0) {
			SequenceModel.Create(0, GameObject.Find("Anchor").transform);
        }
		else if(PermanenceBase<PlayerData>.Instance.CheckTutorial (5) == 0 && PermanenceBase<PlayerData>.Instance.GetItemNum () > 0) {
			PermanenceBase<PlayerData>.Instance.DidTutorial (5);
			SequenceModel.Create(5, GameObject.Find("Anchor").transform);
			
		}

        ref_assembly.SetFullAttach (PlayerData.BotsData.Equips);
	}
	
	void OnExitAssembly() {
		PermanenceBase<PlayerData>.Instance.Save ();
		PermanenceBase<SceneManager>.Instance.ChangeScene ("Field");
	}
	
	void OnWeaponRelease() {
		InvGameItem item = ref_assembly.DetachWeapon();
		if(item != null) {
			// The detached item goes into the backpack and the storage view is refreshed; with
			// nothing attached, both are skipped.
			PlayerData.data.Backpack.Add(item);
			storage.Reflesh();
		}
	}
	
	void OnBack() {
		PermanenceBase<SceneManager>.Instance.ChangeScene("Title");
	}
	
	void CheckView(bool check) {
		// Each Check handler acts only when its toggle turns on and ignores the turning-off call,
		// so the newly chosen mode sets the panels.
		if(check) {
			backpack.SetActive(false);
			weapon.SetActive(false);
		}
	}
	
	void CheckAssembly(bool check) {
		if(check) {
			backpack.SetActive(true);
			weapon.SetActive(true);
			storage.mode = UIItemStorage.Mode.Equip;
		}
	}
	
	void CheckSell(bool check) {
		if(check) {
			backpack.SetActive(true);
			weapon.SetActive(false);
			storage.mode = UIItemStorage.Mode.Sell;
		}
	}
	
	void CheckSmith(bool check) {
		if(check) {
			backpack.SetActive(true);
			weapon.SetActive(false);
			storage.mode = UIItemStorage.Mode.Smith;
		}
	}
}
