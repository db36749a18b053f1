/*
 * Robot combatant built from equipped parts. SetFullAttach assembles the parts through
 * BotsAssembly and turns each resulting skill into a SkillState with a cooldown. While isAction is
 * set, an NPC runs Wait, which picks between its first two skills on a timer set by Level; a
 * player bot runs the empty None task and is driven by outside calls to RequestSkill. Animation
 * events (OnNeutral, GuardIn, AttackImpact) gate new skills and deliver hits. FixedUpdate clears
 * the current skill's animator flag and ticks cooldowns, faster for lighter bots.
 */
using UnityEngine;
using System.Collections.Generic;

public class Bots : Battler {

	public const float weight_reduce = 150f;
	
	private bool neutral = false;
	
	/// <summary>
	/// Think delay in seconds, indexed by Level; a Level at or past the array length skips the
	/// delay.
	/// </summary>
	private float[] ThinkScale = new float[]{2f,1.5f};
	private float timer;
	
	public class SkillState{
		public SkillManager.SkillID id;
		public float interval;
	}

	private Animator animator;
	private BotsAssembly assem;
	public List<InvGameItem> ref_equip;
	public List<SkillState> SkillStates = new List<SkillState>();

	private Task task = new Task();

	private SkillManager.SkillID skill_id;
	
	private void Awake(){
		animator = GetComponent<Animator>();
		assem = GetComponent<BotsAssembly>();
	}
	// Use this for initialization
	protected override void Start () {
		skill_id = SkillManager.SkillID.None;
		
		base.Start();
	
		if(isNPC){
			task.ChangeTask(Wait);
		}
		else{
			task.ChangeTask(None);
		}
	}
	
	// Update is called once per frame
	protected override void Update () {
		base.Update();
		
		if(isAction) task.ExecTask();
	}
	
	private void Wait(){
		timer += Time.deltaTime;

		if( Level < ThinkScale.Length && timer < ThinkScale[Level] ) return;
	
		// About 70% of choices go to the first skill and 30% to the second, so both entries must
		// exist.
		if(Random.value > 0.3f){
			RequestSkill(SkillStates[0]);
		}
		else{
			RequestSkill(SkillStates[1]);
		}
		timer = 0;
	}
	
	
	private void None(){
		
	}
	
	void FixedUpdate(){
		// Each fixed step resets the current skill's bool, so the flag set in RequestSkill stays
		// on only until the next FixedUpdate.
		if(skill_id >= 0)	animator.SetBool(PermanenceBase<SkillManager>.Instance.skill[(int)skill_id].anim_name,false);
		
		for(int i=0;i<SkillStates.Count;i++){
			if(SkillStates[i].interval > 0){
				// Example: cool_down_scale 1 and weight 300 give weight/150 = 2, so a 1 s interval
				// takes 2 s to clear.
				SkillStates[i].interval -= Time.deltaTime * 
					PermanenceBase<SkillManager>.Instance.skill[(int)SkillStates[i].id].cool_down_scale
					/ ( status.weight / weight_reduce);
			}
			if(SkillStates[i].interval < 0){
				SkillStates[i].interval = 0;
			}
		}
	}
	
	private void GuardIn(int no){
		AddBuff(new Buff(BuffType.Guard,0.7f));
	}
	
	private void GuardOut(int no){
		
	}
	
	private void AttackImpact(int no){
		
		SkillManager.Skill skill = PermanenceBase<SkillManager>.Instance.skill[(int)skill_id];
		if(skill_id >= 0){
			audio.clip = skill.karaburi;
			audio.Play ();
		}
		if(skill.slot == SkillManager.Slot.Leg){
			// Leg-slot skills hit for a quarter of accuracy instead of attack.
			PresentAttack(status.acc / 4,skill.knockback,status.acc);
		}else{
				PresentAttack(status.atk,skill.knockback,status.acc);
		}
	}
		
	private void OnNeutral(){
		neutral = true;
	}
	
	protected override void KnockBackProcess(){
		RequestSkill(SkillManager.SkillID.Knockback);
	}
	protected override void DeadProcess(){
		
		if(isNPC)
			RequestSkill(SkillManager.SkillID.Lose);
		
		base.DeadProcess();
	}
	
	
	public void RequestSkill(SkillState req_skill){
					
		// A skill starts only when its cooldown is finished and the animation has reported
		// neutral. Starting it clears neutral until the next OnNeutral event.
		if(req_skill.interval <= 0 && neutral){
					
			skill_id = req_skill.id;
			animator.SetBool(PermanenceBase<SkillManager>.Instance.skill[(int)skill_id].anim_name,true);
			
			
			req_skill.interval = 1f;
			
			neutral = false;
		}
				
	}
	
	
	/// <summary>
	/// Unlike the SkillState overload, this ignores cooldown and neutral; it is used for the
	/// knockback and lose reactions.
	/// </summary>
	public void RequestSkill(SkillManager.SkillID id){
		
		skill_id = id;
		animator.SetBool(PermanenceBase<SkillManager>.Instance.skill[(int)skill_id].anim_name,true);
		
	}
	
	public void RequestAnimation(string name){
		animator.SetBool(name,true);
		
	}
	
	public void SetFullAttach(InvGameItem[] equips){
		assem.SetFullAttach(equips);
		
		// Each new SkillState starts with a one-second cooldown. SkillStates is appended to, not
		// cleared, so repeated calls add duplicates.
		for(int i=0;i<assem.skills.Count;i++){
			SkillState state = new SkillState();
			state.id = assem.skills[i];
			state.interval = 1;
			
			SkillStates.Add(state);
		}
	}
	

}
