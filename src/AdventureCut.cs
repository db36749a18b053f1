/*
 * Runs a timed exploration cut. Start resets the timer, finds the progress bar, starts the bot's
 * Search animation and queues AdventureLook on a Task. Update then runs that task every frame: it
 * fills the bar over four seconds and switches to the Battle scene.
 */
using UnityEngine;

public class AdventureCut : MonoBehaviour {

	private const float adventure_time = 4;
	
	private float time;
	
	public AdventureCut(){
		
	}
	
	private ExploreProgress progress;
	
	// Use this for initialization
	private Task task;
	
	void Start () {
	
		time = 0;
		
		progress = GameObject.Find ("ExploreProgress").GetComponent<ExploreProgress>();
		
		task = new Task();
		
		task.ChangeTask(AdventureLook);
		
		Bots bot = (Bots)FindObjectOfType(typeof(Bots));
		bot.RequestAnimation("Search");
	}
	
	// Update is called once per frame
	void Update () {
		
		task.ExecTask();
	}
	
	#region TASK
	private void AdventureLook(){
		
		time += Time.deltaTime;
		
		// At 2 s elapsed pro is 0.5; on the frame that crosses 4 s it can go a little past 1.
		float pro = time/adventure_time;
		progress.SetProgress(pro);
		
		if(pro >= 1){
			PermanenceBase<SceneManager>.Instance.ChangeScene("Battle");
		}
	}
	#endregion
	
}
