using UnityEngine;

public class BattleCut : MonoBehaviour {
	
	public GameObject FightPanel;

	GameObject tutorialPanel;

	// Use this for initialization
	void Start () {
		
		
		// Keeps the fight panel hidden until the tutorial panel is destroyed.
		if(PermanenceBase<PlayerData>.Instance.DidTutorial (4) == 0) {	
			
			FightPanel.SetActive(false);
			tutorialPanel = SequenceModel.Create(4, GameObject.Find("Anchor").transform);
		}

	}
	
	// Update is called once per frame
	void Update () {
		// With no tutorial this runs on the first frame; it shows the panel and removes this
		// component.
		if(tutorialPanel == null) {
			FightPanel.SetActive(true);
			Destroy(this);
		}
	}
}
