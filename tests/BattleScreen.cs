using System.Linq;
using UnityEngine;
using Xunit;

public class BattleScreen : Play {
	/// <summary>
	/// Each tap clears one tutorial page, and two taps are needed before the fight starts.
	/// </summary>
	const string Through = "tap Tutorial";

	[Fact]
	public void SetUpHoldsTheFightForTutorialFourAndSpawnsTheEnemy() {
		Assert.DoesNotContain("FightPanel", Start("Battle"));
		// HP is set before the tutorials close, so the HUD shows the current value (90) rather
		// than the maximum.
		PlayerData.BotsData.hp = 90;
		string shown = Type(Through, Through, "wait 0.1");
		Assert.Contains("Creature(Clone)\n      Beetle(Clone)", shown);
		Assert.Equal(60, Enemy.status.hp);
		Assert.Contains("HP \"90\"", shown);
		// Progress 4 with hunting field 3 brings in an NPC robot built like the player's.
		PlayerData.data.Progress = 4;
		PlayerData.data.HuntingField = 3;
		Application.LoadLevel("Battle");
		string bots = Type("wait 0.1");
		Assert.Contains("BattlerL\n    Bots(Clone)", bots);
		Assert.Contains("Head mesh=Steel Head", bots);
		Assert.True(Enemy.isNPC);
	}

	[Fact]
	public void BothActWhenTheIntroEnds() {
		Start("Battle", Through, Through);
		Assert.False(Player.isAction || Enemy.isAction);
		// The intro lasts about a second, and both sides act only after it ends.
		Assert.DoesNotContain("Fight anim", Type("wait 1.1"));
		Assert.True(Player.isAction && Enemy.isAction);
	}

	[Fact]
	public void SkillButtonsUseASkillOnceCooledDownAndNeutral() {
		string shown = Start("Battle", Through, Through, "wait 2");
		// No button sits at x=384, so the row ends with the kick button at 256.
		Assert.Contains("SkillButton(Clone) pos=(256, 0, 0)\n          Icon sprite=icon_kick", shown);
		Assert.DoesNotContain("pos=(384", shown);
		// The second tap falls while the first skill is playing, so skill 2 is never used and its
		// interval stays 0.
		Assert.Contains("Bots(Clone) anim=Slush", Type("tap SkillButton#1", "tap SkillButton#2"));
		Bots bots = (Bots)Player;
		Assert.True(bots.SkillStates[1].interval > 0.9f);
		Assert.Equal(0, bots.SkillStates[2].interval);
		// The cooldown is drawn as a fill of the remaining interval.
		Assert.Contains("Interval sprite= fill=0.9", Host.Show());
	}

	[Fact]
	public void TheEnemyAttacksOnItsOwnWithDamageNumbersAndHitMarks() {
		Start("Battle", Through, Through);
		Assert.True(Within(20, () => Host.Show().Contains("DamageCounter(Clone) anim=DamageCounter\n      Label \"4\"")));
		Assert.Contains("SparkS(Clone)", Host.Show());
	}

	[Fact]
	public void TheHudFollowsThePlayersHp() {
		Start("Battle", Through, Through);
		Assert.True(Within(20, () => Player.status.hp < 150));
		string shown = Type("wait 0.1");
		// The bar shows HP over the maximum of 150 to two decimals, so 128 HP reads 0.85.
		Assert.Contains("HP \"" + Player.status.hp + "\"\n          Bar slider=" + (Player.status.hp / 150f).ToString("0.00"), shown);
	}

	[Fact]
	public void WinPaysTheMetalAfterASecondAndSaves() {
		Start("Battle", Through, Through, "wait 2");
		// With 1 HP, one hit wins. Weight 400 gives a 50-metal reward, taking metals from 100 to
		// 150.
		Enemy.status.hp = 1;
		Enemy.status.weight = 400;
		Type("tap SkillButton#1");
		Assert.True(Within(3, () => Singleton<BattleCuts>.Instance.getmetal.activeInHierarchy));
		Assert.Equal(150, PlayerData.data.Metals);
		Assert.Contains("GetMetal \"50METAL!\"", Host.Show());
		Assert.Contains("Social: score 1 on DigBots.HuntedEnemies", log.ToString());
		Type("send BattleCuts OnBattleEnd");
		Assert.Equal("Field", Application.loadedLevelName);
		// Reading the values back after loading Title shows that the win was saved.
		Start("Title");
		Assert.Equal(new[] { 1, 1, 150 }, new[] { PlayerData.data.Progress, PlayerData.data.BusteredEnemies, PlayerData.data.Metals });
	}

	[Fact]
	public void LoseShowsTheLoseCutAndStopsTheMusic() {
		Start("Battle");
		// With 1 HP, the player loses to the enemy's first hit.
		PlayerData.BotsData.hp = 1;
		Type(Through, Through);
		Assert.True(Within(20, () => Host.Show().Contains("Message \"LOSE\"")));
		Assert.DoesNotContain("sound=battle", Host.Show());
		Type("send BattleCuts OnGameOver");
		Assert.Equal("GameOver", Application.loadedLevelName);
	}

	[Fact]
	public void DebugBattleFightsTheChosenEnemyAndOnceAgainReloads() {
		string shown = Start("BattleDebug", Through, Through, "wait 0.1");
		Assert.Contains("Mantis(Clone)", shown);
		Assert.Contains("Head mesh=Gold Head", shown);
		Assert.Equal(1, Enemy.Level);
		Enemy.status.hp = 1;
		// Changing the spawned enemy's HP leaves the database entry at 100.
		Assert.Equal(100, PermanenceBase<EnemyDatabase>.Instance[1].stat.hp);
		Type("send DebugBattle OnceAgain");
		Assert.Equal("Battle", Application.loadedLevelName);
	}

	[Fact]
	public void TutorialsComeInJapaneseWhenTheLanguageIsJapanese() {
		Start("Assembly");
		Localization.instance.currentLanguage = "Japanese";
		Assert.Contains("フィールドを選んで", Type("send AssemblyInterface OnExitAssembly", "wait 0.1"));
	}

	[Fact]
	public void EnemyEditorCallsAndDigStages() {
		Start("Title");
		EnemyDatabase enemies = PermanenceBase<EnemyDatabase>.Instance;
		enemies.AddEnemy();
		enemies.RemoveEnemy(0);
		// AddEnemy appends an entry with a null name, and RemoveEnemy(0) drops the first entry.
		Assert.Equal(new[] { "Mantis", "Rogue Bots", null }, enemies.datas.Select(e => e.name));
		Assert.Equal(6, PermanenceBase<DigDatabase>.Instance.GetData(0).dig_scale_data[0].item.baseItemID);
	}
}
