/*
 * Monster combatant driven by a task loop. Allive waits action_time (weight/100 seconds), then,
 * unless a Level-based chance says wait, plays Attack and switches to Attacking until the
 * animation ends. The child model's animation event reaches CallbackAttack, which delivers the
 * hit. Knockback pauses the creature for one action_time; death plays Dead and reports to
 * BattleCuts once that animation stops.
 */
using UnityEngine;

public class Creature : Battler {
	
	private float timer = 0f;
	/// <summary>
	/// Chance per think to skip an attack, indexed by Level; a Level past the array never skips.
	/// </summary>
	private float[] ThinkScale = new float[]{0.4f,0.25f};
	private Task task = new Task();
	
	private GameObject MainCreature;

	public float atk_knockback;
	
	protected override void Start () {
		base.Start();
		
		task.ChangeTask(Allive);
		
		MainCreature = transform.GetChild(0).gameObject;
		
		MainCreature.animation.Play("Idle");
		
		action_time = status.weight/100f;
	}
	
	protected override void Update () {
		base.Update();
		
		if(isAction)task.ExecTask();
	}
	private void Allive(){
		timer += Time.deltaTime;
		
		if(timer > action_time){
			bool wait = false;
			
			timer = 0;
			if( Level < ThinkScale.Length && Random.value < ThinkScale[Level]){
				wait = true;
			}
			
			if(!wait){
				MainCreature.gameObject.animation.Play("Attack");
				
				task.ChangeTask(Attacking);
			}
		}
		
	}
	
	private float action_time;
	
	private void Attacking(){
		if(!MainCreature.animation.isPlaying){
			
			MainCreature.gameObject.animation.Play("Idle");
			
			task.ChangeTask(Allive);
			
		}
	}
	
	private void KnockBack(){
		timer += Time.deltaTime;
		
		if(timer > action_time){
			timer = 0;
			task.ChangeTask(Allive);
		}
	}
	
	private void Dead(){
		if(!MainCreature.animation.isPlaying){
			Singleton<BattleCuts>.Instance.BattlerDead(gameObject);
		}
	}
	
	private void CallbackAttack(){
		PresentAttack(status.atk,atk_knockback,status.acc);
	}
	
	protected override void KnockBackProcess(){
		timer = 0;
		task.ChangeTask(KnockBack);
		
	}
	protected override void DeadProcess(){
		
		task.ChangeTask(Dead);
		
		MainCreature.gameObject.animation.Play("Dead");
	}
}
