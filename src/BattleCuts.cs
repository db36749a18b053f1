/*
 * Runs the battle scene as a task state machine. BattleCut polls each frame until BattlerDead
 * records who fell. A win waits in BattleCutWait to award metal, advance progress, sync the bot's
 * HP, count and report the win, and save. A loss moves straight to the lose cut. Both paths end in
 * the empty BattleEndWait, which leaves the scene change to the OnBattleEnd or OnGameOver
 * messages. OnFightDirectionEnd lets both battlers act.
 */
using UnityEngine;
using TouchScript.Gestures;
using TouchScript.Events;

public class BattleCuts : Singleton<BattleCuts> {
	float time;
	
	BattleKecchaku kecchaku;
	
	enum Cut{
		battle = 0,
		win,
		lose,
	}
	
	enum BattleKecchaku {
		NO_YET = 0,
		WIN,
		LOSE,
		DKO,
	}
	

	public GameObject enemy;
	public GameObject player;
	public GameObject getmetal;
	Task task = new Task();

	int mEnemyID;

	public int EnemyID {
		get {
			return mEnemyID;
		}
	}
	
	void Start() {
		PermanenceManager.CheckInstance();
		//最初は戦闘演出
		task.ChangeTask(BattleCut);	
		
		// At progress 0 the enemy is always id 0; later it is picked from the current hunting
		// field.
		if( PlayerData.data.Progress == 0) {
			mEnemyID = 0;
		}
		else {
			mEnemyID = Singleton<FieldDatabase>.Instance.ChoiceEnemy(PlayerData.data.HuntingField);
		}
		Debug.Log ("EneID=" + mEnemyID.ToString());
	}
	
	void Update() {
		task.ExecTask();
	}
	
	void BattleCut() {
		if(kecchaku == BattleKecchaku.NO_YET) return;
			
		// Set before the branches, so a result neither branch handles, such as DKO, still stops
		// this polling.
		task.ChangeTask(BattleEndWait);
		
		if(kecchaku == BattleKecchaku.WIN) {
			task.ChangeTask(BattleCutWait);
			Singleton<BGMManager>.Instance.ChangeBGM(1);	//勝利BGM
		}
		else if(kecchaku == BattleKecchaku.LOSE) {
			Singleton<Cuts>.Instance.MoveCut((int)Cut.lose);
			Singleton<BGMManager>.Instance.ChangeBGM(-1);	//メトロノームBGM	

		}
	}
	
	//勝利後の演出
	void BattleCutWait() {
		time += Time.deltaTime;
		// time adds up frame deltas, so rewards come after just over one second and the timer is
		// reset to 0 afterwards.
		if(time > 1.0f) {
			int getMetal = PermanenceBase<EnemyDatabase>.Instance[EnemyID].metal;
			getmetal.GetComponent<UILabel>().text = getMetal.ToString() + "METAL!";
			PermanenceBase<PlayerData>.Instance.AddToken(getMetal);
			if(PlayerData.data.Progress == 0) {
				PlayerData.data.Progress++;
			}
			
			// A new field opens only when progress equals hunting field plus one, the field is
			// below 4 and the beaten enemy is a bot. For example, field 2 at progress 3 raises
			// progress to 4.
			if(PlayerData.data.Progress == (PlayerData.data.HuntingField + 1) && PlayerData.data.HuntingField < 4 && PermanenceBase<EnemyDatabase>.Instance[EnemyID].type == EnemyDatabase.Enemy.Type.Bots) {
				PlayerData.data.Progress++;
				Dialog.Create(Localization.Localize("newfield"), GameObject.Find("Anchor").transform, null, Dialog.Type.Ok);
			}
			
			//ボットのＨＰ同期
			PlayerData.BotsData.hp = player.GetComponent<Battler>().status.hp;
			
			Singleton<Cuts>.Instance.MoveCut((int)Cut.win);
			
			time = 0;
			
			task.ChangeTask(BattleEndWait);
			
			//勝利数をカウント
			PlayerData.data.BusteredEnemies++;
			//スコア送信
			MySocial.ReportProgress ("DigBots.FirstWin", 100);
			MySocial.ReportScore (PlayerData.data.BusteredEnemies, "DigBots.HuntedEnemies");

			PermanenceBase<PlayerData>.Instance.Save();
			
			
			
		}
	}
	
	void BattleEndWait() {
	}
	
	public void BattlerDead(GameObject obj) {
		if(obj == enemy) {
			kecchaku = BattleKecchaku.WIN;
		}
		else if(obj == player) {
			kecchaku = BattleKecchaku.LOSE;
		}
	}
	
	void OnBattleEnd() {
		PermanenceBase<SceneManager>.Instance.ChangeScene("Field");
	}
	
	void OnGameOver() {
		PermanenceBase<SceneManager>.Instance.ChangeScene ("GameOver");
	}
	
	public void OnFightDirectionEnd() {
		player.GetComponent<Battler>().isAction = true;
		enemy.GetComponent<Battler>().isAction = true;
	}
}
