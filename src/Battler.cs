/*
 * Base combatant that Bots and Creature extend. It holds the stats, a list of timed buffs and a
 * knockback gauge that refills by one point per second up to 100. ReceiveDamage applies Guard
 * buffs, defence and a hit roll based on weight and accuracy, then subtracts hp and knockback. It
 * then calls the virtual DeadProcess or KnockBackProcess, which subclasses override.
 */
using UnityEngine;
using System.Collections.Generic;

public class Battler : MonoBehaviour {

	public const float max_knockback = 100f;

	public const float weight_reduce_acc = 1.1f;
	
	public enum BuffType{
		Guard,
	}
	
	public class Buff{
		public BuffType type;
		public float time;
		
		public Buff(BuffType _type,float _time){
			type = _type;
			time = _time;
		}
		
	}
	
	
	[System.Serializable]
	public class Status{
		public int hp;
		public int max_hp;
		public int def;
		public int acc;
		public int atk;
		public int weight;
		public float knockback;
	}
	
	public GameObject target;
	public Status status;
	private List<Buff> buffs = new List<Buff>();
	
	public bool isNPC;
	public bool isAction;
	public int Level;

	protected virtual void Start () {
		status.knockback = max_knockback;
	}
	
	protected virtual void Update () {
		// Walking backwards lets RemoveAt drop a buff without skipping the next one; a buff goes
		// once its time falls below zero.
		for(int i=buffs.Count-1;i>=0;i--){
			buffs[i].time -= Time.deltaTime;
			if(buffs[i].time < 0){
				buffs.RemoveAt(i);
			}	
		}
		
		status.knockback += Time.deltaTime;
		if(status.knockback >= max_knockback){
			status.knockback = max_knockback;
		}
		
	}
	
	protected void AddBuff(Buff buff){
		buffs.Add(buff);	
	}
	
	protected virtual void DeadProcess(){
		Singleton<BattleCuts>.Instance.BattlerDead(gameObject);
	}
		
	protected virtual void KnockBackProcess(){
	}
	
	protected void PresentAttack(int atk,float knockback,int acc){
		target.GetComponent<Battler>().ReceiveDamage(atk,knockback,acc);
	}
			
	public void ReceiveDamage(int dmg,float knockback,int acc){
		int def = status.def;
		
		HitmarkManager.Hitmark hitmark = HitmarkManager.Hitmark.SPARK_S;
		
		//buff check
		for(int i=buffs.Count-1;i>=0;i--){
			
			// Each active Guard buff doubles defence and halves knockback again, so two
			// overlapping guards quadruple defence.
			if(buffs[i].type == BuffType.Guard){
				def *= 2;
				knockback /= 2;
				
				hitmark = HitmarkManager.Hitmark.SPARK_S_G;
			}	
		}
		
		// Only half of the possibly doubled defence is subtracted, and a hit is raised to 1 before
		// the hit roll.
		dmg -= def/2;

		if(dmg <= 0) dmg = 1;
				
		float hitup = 0.90f; //命中
        // Example: weight 200 and acc 100 give 0.90 - 0.5 + 0.2 = 0.6, so the hit lands when
        // Random.value is at most 0.6.
        hitup -= (400 - status.weight) / 400f;
        hitup += acc / 500f; //acc高ければ命中上昇
        if (hitup < Random.value)
        {
            // A miss zeroes both damage and knockback, but the zero is still sent to the damage
            // counter below.
            dmg = 0;
            knockback = 0;
        }

        if (dmg > 0)
        {
            Singleton<HitmarkManager>.Instance.RequestMark(hitmark, new Vector3(0, 1, 0));
        }

        Singleton<DamageCounterManager>.Instance.RequestDamage(dmg, gameObject.transform.position);

        status.hp -= dmg;
        status.knockback -= knockback;
		
		// Death returns before the knockback check, so a killing blow never triggers
		// KnockBackProcess.
		if(status.hp <= 0){
			DeadProcess();
			return;
		}
						
		if(status.knockback <= 0){
			KnockBackProcess();
			// The gauge refills to max right after a knockback fires.
			status.knockback = max_knockback;
			
			Singleton<DamageCounterManager>.Instance.RequestKnockback(new Vector3(0,0,0));
		}
		
		
	}

}
