/*
 * Builds a test battle in Awake. It clears the BattlerL and BattlerR anchors, then spawns the
 * enemy chosen by DebugEnemyIdx on the left as either an equipped NPC bot or a creature. A player
 * bot equipped with DebugEquip goes on the right. Both are registered with BattleCuts, and each
 * one's target is pointed at the other.
 */
using UnityEngine;

public class DebugSetupBattler : MonoBehaviour {
	
	public GameObject ref_bots;
	public GameObject ref_creature;
	
	public int DebugEnemyIdx;
	public int DebugLevel;
	public InvGameItem[] DebugEquip = new InvGameItem[(int)InvBaseItem.Slot.TOTAL];
	
	private void Awake(){
		int enemy_id = DebugEnemyIdx;

		OBJTool.DestroyChildren(transform.Find("BattlerL").gameObject);
		OBJTool.DestroyChildren(transform.Find("BattlerR").gameObject);
	
		GameObject enemy_base = transform.Find("BattlerL").gameObject;
		GameObject enemy;
		
	// The record's type picks the spawn: Bots uses its botsitem equipment, and any other type
	// spawns ref_creature plus the record's model prefab.
	if(PermanenceBase<EnemyDatabase>.Instance[enemy_id].type == EnemyDatabase.Enemy.Type.Bots){
			GameObject bots = SpawnBots(enemy_base);
		
			bots.GetComponent<Bots>().SetFullAttach(
				PermanenceBase<EnemyDatabase>.Instance[enemy_id].botsitem);
		
			bots.GetComponent<Battler>().isNPC = true;
			bots.GetComponent<Battler>().Level = DebugLevel;
			enemy = bots;
		}
		else{
			GameObject creature = SpawnCreature(enemy_base,PermanenceBase<EnemyDatabase>.Instance[enemy_id]);
			creature.GetComponent<Battler>().Level = DebugLevel;
			enemy = creature;
		}
		Singleton<BattleCuts>.Instance.enemy = enemy;
		
		
		GameObject player_base = transform.Find("BattlerR").gameObject;
		
		GameObject player = SpawnBots(player_base);
		player.GetComponent<Bots>().SetFullAttach(DebugEquip);
		
		Singleton<BattleCuts>.Instance.player = player;

		// Targets are set only after both sides exist, since PresentAttack sends each hit to the
		// target's Battler.
		Battler eb = enemy.GetComponent<Battler>();
		Battler pb = player.GetComponent<Battler>();
				
		eb.target = player;
		pb.target = enemy;
		
		
		
	}

	
	// Update is called once per frame
	void Update () {
	
	}
	
	private int EnemyChoise(){
		return Singleton<FieldDatabase>.Instance.ChoiceEnemy(PlayerData.data.HuntingField);
	}
	
	private GameObject SpawnCreature(GameObject parent,EnemyDatabase.Enemy enemydata){
		GameObject obj = NGUITools.AddChild(parent,ref_creature);
		
		CopyTool.DeepCopy(obj.GetComponent<Battler>().status, enemydata.stat);
		
		NGUITools.AddChild(obj,enemydata.prefab);
		
		return obj;
	}
	
	private GameObject SpawnBots(GameObject parent){
		GameObject obj = NGUITools.AddChild(parent,ref_bots);
		
		return obj;
	}
	
}
