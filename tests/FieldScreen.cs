using UnityEngine;
using Xunit;

public class FieldScreen : Play {
	const string Ui = "send FieldInterface ";

	[Fact]
	public void OpensWithItsTutorialsTheFieldAndTheRefilledRobot() {
		Start("Assembly");
		// HP is 0 on leaving Assembly but reads 150 in Field, so entering the field refills the
		// robot.
		PlayerData.BotsData.hp = 0;
		string field = Type("send AssemblyInterface OnExitAssembly", "wait 0.1");
		Assert.Contains("Pick a field", field);
		Assert.Contains("Grassland(Clone) mesh=Grassland", field);
		Assert.Contains("MainLight light=(0.57, 0.57, 0.57)", field);
		Assert.Contains("Head mesh=Iron Head", field);
		Assert.Contains("HP \"150\"", field);
		// Loading the field a second time shows the next tutorial.
		Application.LoadLevel("Field");
		Assert.Contains("Repair your robot", Type("wait 0.1"));
	}

	[Fact]
	public void RepairAnswersFullHpTooFewMetalsOrThePrice() {
		Assert.Contains("HP is full.", Start("Field", Ui + "OnHokyuu"));
		PlayerData.BotsData.hp = 100;
		// Repairing 50 missing HP costs 17 metals, taking metals from 100 to 83.
		Assert.Contains("Repair HP?[Cost:17metal]", Type("send Dialog OnYes", Ui + "OnHokyuu"));
		Type("send Dialog OnNo");
		Assert.Equal(100, PlayerData.BotsData.hp);
		Type(Ui + "OnHokyuu", "send Dialog OnYes");
		Assert.Equal(150, PlayerData.BotsData.hp);
		Assert.Equal(83, PlayerData.data.Metals);
		PlayerData.BotsData.hp = 100;
		// Holding exactly the price is refused, so the player needs more metal than the repair
		// costs.
		PlayerData.data.Metals = 17;
		Assert.Contains("Not enough metal.", Type(Ui + "OnHokyuu"));
	}

	[Fact]
	public void PreviewShowsTheFieldInItsLight() {
		// Field 1 uses one colour for the fog, the light and the skybox.
		string sunset = Start("Field", Ui + "OnFieldList 1");
		Assert.Contains("Field\n    Red Hills(Clone) mesh=Red Hills\n", sunset);
		Assert.Contains("fog=(0.75, 0.459, 0.459)", sunset);
		Assert.Contains("light=(0.75, 0.459, 0.459)", sunset);
		Assert.Contains("Skybox color=(0.75, 0.459, 0.459)", sunset);
		string noon = Type(Ui + "OnFieldList 2");
		Assert.Contains("Canyon(Clone) mesh=Canyon", noon);
		Assert.Contains("fog=(0.34901962, 0.8352941, 0.93333334)", noon);
		Assert.Contains("Skybox color=(0.57, 0.57, 0.57)", noon);
	}

	[Fact]
	public void HuntExploresForFourSecondsThenFights() {
		// Halfway through the four-second search the bar reads 0.5, and Battle loads only once the
		// full time has passed.
		string half = Start("Field", Ui + "OnFieldList 2", Ui + "OnHuntStart", "wait 2");
		Assert.Contains("ExploreProgress\n        Bar slider=0.5", half);
		Assert.Contains("Bots(Clone) anim=Search", half);
		Assert.DoesNotContain("-- scene Battle", log.ToString());
		Type("wait 2");
		Assert.Contains("-- scene Battle", log.ToString());
		Assert.Equal(2, PlayerData.data.HuntingField);
	}

	[Fact]
	public void DigPaysThePriceOrIsRefused() {
		Start("Field", Ui + "OnFieldList 1");
		// Holding 79 metals is below the 80-metal price, and the refusal leaves the metals
		// unchanged.
		PlayerData.data.Metals = 79;
		Assert.Contains("Not enough metal.", Type(Ui + "OnDigStart"));
		Assert.Equal(79, PlayerData.data.Metals);
		PlayerData.data.Metals = 100;
		Assert.Contains("[Cost:80metal]", Type("send Dialog OnYes", Ui + "OnDigStart"));
		Type("send Dialog OnYes");
		// 100 - 80 = 20.
		Assert.Equal(20, PlayerData.data.Metals);
		Assert.Equal("Dig", Application.loadedLevelName);
	}

	[Fact]
	public void DebugMetalAddsTenThousand() {
		Start("Field", "send FieldDebug DebugMetal");
		// 100 saved + 10000 = 10100.
		Assert.Equal(10100, PlayerData.data.Metals);
	}
}
