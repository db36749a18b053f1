using System.Linq;
using UnityEngine;
using Xunit;

public class Rules : Play {
	/// <summary>
	/// Builds an item with the given id and level.
	/// </summary>
	static InvGameItem Item(int id, int level) { return new InvGameItem(id) { itemLevel = level }; }

	[Fact]
	public void StatusScalesWithLevelsAndTheWeaponAloneGivesAttack() {
		Start("Assembly");
		BotsAssembly robot = (BotsAssembly)Object.FindObjectOfType(typeof(BotsAssembly));
		robot.SetFullAttach(new[] { Item(1, 3), Item(2, 1), Item(3, 7), Item(4, 1), Item(5, 4) });
		Battler.Status s = robot.GetComponent<Battler>().status;
		// Every stat depends on the part levels, and HP starts at its maximum.
		Assert.Equal(new[] { 30, 18, 195, 195, 230, 380 }, new[] { s.atk, s.def, s.hp, s.max_hp, s.acc, s.weight });
		Assert.Equal(new[] { SkillManager.SkillID.Guard, SkillManager.SkillID.Slush, SkillManager.SkillID.Kick }, robot.skills);
		robot.DetachWeapon();
		// Detaching the weapon takes ATK from 30 to 16.
		Assert.Equal(16, robot.GetComponent<Battler>().status.atk);
		robot.SetFullAttach(new[] { null, null, null, null, Item(7, 1) });
		// The weapon with id 7 puts Shoot into skill slot 1.
		Assert.Equal(SkillManager.SkillID.Shoot, robot.skills[1]);
	}

	[Fact]
	public void DamageLessHalfTheDefenceGuardedFlooredMissedOrKnockingBack() {
		Start("Battle", "tap Tutorial", "tap Tutorial", "wait 0.1");
		Battler player = Player;
		// With DEF 16, a 30 hit deals 30 - 8 = 22 damage (150 to 128), and knockback falls by the
		// 10 to 90.
		player.ReceiveDamage(30, 10, 100);
		Assert.Equal(new[] { 128f, 90f }, new[] { player.status.hp, player.status.knockback });
		player.SendMessage("GuardIn");
		// While guarding, these two hits together take 15 HP and 5 knockback.
		player.ReceiveDamage(30, 10, 100);
		player.ReceiveDamage(5, 0, 100);
		Assert.Equal(new[] { 113f, 85f }, new[] { player.status.hp, player.status.knockback });
		player.status.weight = 0;
		// With weight and the third argument both at 0, the hit misses and shows MISS.
		player.ReceiveDamage(30, 10, 0);
		Assert.Equal(113, player.status.hp);
		Assert.Contains("Label \"MISS\"", Type("wait 0.1"));
		player.status.weight = 380;
		// When knockback would fall below zero it resets to the maximum and plays the knockback
		// animation.
		player.status.knockback = 5;
		player.ReceiveDamage(30, 10, 100);
		Assert.Equal(Battler.max_knockback, player.status.knockback);
		Assert.Contains("Bots(Clone) anim=Knockback", Type("wait 0.1"));
	}

	[Fact]
	public void EnemiesAreDrawnByTheFieldsWeights() {
		Start("Battle");
		int[] counts = new int[3];
		// Out of 5000 draws on field 0, about 60% pick enemy 0 and 20% pick enemy 1.
		for (int i = 0; i < 5000; i++) counts[Singleton<FieldDatabase>.Instance.ChoiceEnemy(0)]++;
		Assert.InRange(counts[0], 2700, 3300);
		Assert.InRange(counts[1], 800, 1200);
		// Field 3 always draws enemy 2.
		Assert.All(Enumerable.Range(0, 100), i => Assert.Equal(2, Singleton<FieldDatabase>.Instance.ChoiceEnemy(3)));
	}

	[Fact]
	public void NpcBotsUseTheirSkillsAndABotsWinOnTheFrontierOpensTheNextField() {
		Start("Title");
		PlayerData.data.Progress = 4;
		PlayerData.data.HuntingField = 3;
		// Tutorial 4 is marked as seen, so the fight is not held back for it.
		PlayerData.data.Tutorials[4] = 1;
		Application.LoadLevel("Battle");
		Type("wait 0.1");
		Assert.True(Within(10, () => new[] { "Guard", "Shoot" }.Contains(Enemy.GetComponent<Animator>().clipName)));
		Enemy.status.hp = 1;
		Type("tap SkillButton#1");
		// Winning against the robot on field 3 raises Progress from 4 to 5.
		Assert.True(Within(3, () => PlayerData.data.Progress == 5));
		Assert.Contains("\"A new field is open!\"", Host.Show());
	}
}
