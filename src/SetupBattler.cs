/*
 * Builds both combatants in Awake. It clears the left and right battler slots. The enemy goes on
 * the left, either as an NPC bot with equipment from the enemy database or as a creature built
 * from its database entry. The player's bot goes on the right with its saved equipment and HP.
 * Both are registered with BattleCuts, and each battler's target is set to the other.
 */
using UnityEngine;

public class SetupBattler : MonoBehaviour {
	public GameObject ref_bots;
	public GameObject ref_creature;
	
	void Awake() {
		int id = Singleton<BattleCuts>.Instance.EnemyID;

        //敵味方の子を削除
        OBJTool.DestroyChildren(transform.Find("BattlerL").gameObject);
		OBJTool.DestroyChildren(transform.Find("BattlerR").gameObject);
		
		//敵はNGUI内で作らされる
		GameObject enemyparent = transform.Find("BattlerL").gameObject;
		GameObject enemy;
		
		// The enemy id from BattleCuts picks the database entry, and its type decides between a
		// bot and a creature.
		if( PermanenceBase<EnemyDatabase>.Instance[id].type == EnemyDatabase.Enemy.Type.Bots ) {
			enemy = SpawnBots(enemyparent);
			enemy.GetComponent<Bots>().SetFullAttach (PermanenceBase<EnemyDatabase>.Instance[id].botsitem);
			
			enemy.GetComponent<Battler>().isNPC = true;
		}
		else {
			enemy = SpawnCreature(enemyparent, PermanenceBase<EnemyDatabase>.Instance[id]);
		}
		
		Singleton<BattleCuts>.Instance.enemy = enemy;
		
		GameObject mineparent = transform.Find("BattlerR").gameObject;
		GameObject mine = SpawnBots(mineparent);
		
		//ビルド済みのボットからクローン
		mine.GetComponent<Bots>().SetFullAttach(PlayerData.BotsData.Equips);
		// HP comes from the saved bot data rather than from its full value, so damage carries over
		// between battles.
		mine.GetComponent<Battler>().status.hp = PlayerData.BotsData.hp;
		
		Singleton<BattleCuts>.Instance.player = mine;
		
		Battler se = enemy.GetComponent<Battler>();
		Battler sm = mine.GetComponent<Battler>();
		
		se.target = mine;
		sm.target = enemy;
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	int EnemyChoise () {
		return Singleton<FieldDatabase>.Instance.ChoiceEnemy(PlayerData.data.HuntingField);
	}
	
	GameObject SpawnCreature(GameObject parent, EnemyDatabase.Enemy enemydata) {
		GameObject go = NGUITools.AddChild (parent, ref_creature);

		// Creature stats and knockback come from the enemy's database entry, and the entry's
		// prefab is added as a child of the spawned creature.
		CopyTool.DeepCopy (go.GetComponent<Battler>().status, enemydata.stat);
		go.GetComponent<Creature>().atk_knockback = enemydata.atk_knockback;
		
		NGUITools.AddChild(go, enemydata.prefab);
				
		return go;
	}
	
	GameObject SpawnBots(GameObject parent) {
		return NGUITools.AddChild(parent, ref_bots);
	}
}
