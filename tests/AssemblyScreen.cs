using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>
/// Each step is a text command run against the Assembly scene, and Ui addresses the
/// AssemblyInterface object.
/// </summary>
public class AssemblyScreen : Play {
	const string Ui = "send AssemblyInterface ";

	[Fact]
	public void OpensWithItsTutorialsAndTheSavedRobot() {
		// The first visit shows the first tutorial over the saved robot, whose stats start at 150
		// HP, 100 metals, 20 ATK and 16 DEF.
		string first = Start("Assembly");
		Assert.Contains("This is your robot", first);
		Assert.Contains("Head mesh=Iron Head", first);
		foreach (string stat in new[] { "HP \"150\"", "Metals \"100\"", "ATK \"20\"", "DEF \"16\"", "ACC \"140\"", "Weight \"380\"" })
			Assert.Contains(stat, first);
		// Each exit and return moves the tutorial on one step, and by the third visit none is
		// shown.
		Type(Ui + "OnExitAssembly");
		Assert.Contains("Your backpack holds parts", Start("Assembly"));
		Type(Ui + "OnExitAssembly");
		Assert.DoesNotContain("Tutorial", Start("Assembly"));
	}

	[Fact]
	public void ModesShowAndHideThePanels() {
		Start("Assembly");
		// View mode with selling off hides both the backpack and the weapon panel.
		string view = Type(Ui + "CheckView true", Ui + "CheckSell false");
		Assert.DoesNotContain("Backpack", view);
		Assert.DoesNotContain("WeaponPanel", view);
		Assert.Contains("WeaponPanel", Type(Ui + "CheckAssembly true"));
		string sell = Type(Ui + "CheckSell true");
		Assert.Contains("Backpack", sell);
		Assert.DoesNotContain("WeaponPanel", sell);
		Type(Ui + "CheckSmith true");
		// Smith mode is checked through the storage's mode field, because no panel text tells it
		// apart.
		Assert.Equal(UIItemStorage.Mode.Smith, ((UIItemStorage)Object.FindObjectOfType(typeof(UIItemStorage))).mode);
	}

	[Fact]
	public void EquipPutsThePartOnAndTheOldOneInItsPlace() {
		// Slot0 holds the Steel Head (id 6). Equipping it puts the Iron Head into that slot and
		// raises DEF from 16 to 20.
		string shown = Start("Assembly", "tap Slot0", "send DTapDialog OnEquip");
		Assert.Contains("Head mesh=Steel Head", shown);
		Assert.Contains("DEF \"20\"", shown);
		Assert.Contains("Slot0\n      Label \"Iron Head Lv1\"", shown);
		Assert.Equal(6, PlayerData.BotsData.Equips[(int)InvBaseItem.Slot.Head].baseItemID);
	}

	[Fact]
	public void SellPaysThePrice() {
		// Selling the Steel Head takes metals from 100 to 160 and removes its entry, so the
		// backpack shrinks from 4 entries to 3.
		string shown = Start("Assembly", Ui + "CheckSell true", "tap Slot0", "send DTapDialog OnSell");
		Assert.Contains("Metals \"160\"", shown);
		Assert.DoesNotContain("Steel Head", shown);
		Assert.Equal(3, PlayerData.data.Backpack.Count);
	}

	[Fact]
	public void SwapExchangesTwoEntriesAndCancelKeepsThem() {
		// The saved backpack is ids 6, 3, 3, 7, and Cancel must leave that order alone.
		Start("Assembly", Ui + "CheckSmith true", "tap Slot0", "tap Slot1", "send SwapDialog OnCancel");
		Assert.Equal(new[] { 6, 3, 3, 7 }, PlayerData.data.Backpack.Select(i => i.baseItemID));
		Type("tap Slot0", "tap Slot3", "send SwapDialog OnSwap");
		Assert.Equal(new[] { 7, 3, 3, 6 }, PlayerData.data.Backpack.Select(i => i.baseItemID));
	}

	[Fact]
	public void CombineLevelsUpOneOfTwoEqualItemsAndTheHoleIsSaved() {
		// Slot0 and Slot3 hold different ids (6 and 7), so no Combine choice appears.
		Assert.DoesNotContain("Combine", Start("Assembly", Ui + "CheckSmith true", "tap Slot0", "tap Slot3"));
		// Slots 1 and 2 both hold id 3. Answering No keeps both, so the count stays at 4.
		Type("send SwapDialog OnCancel", "tap Slot1", "tap Slot2", "send SwapDialog OnCombine", "send CombineDialog OnNo");
		Assert.Equal(4, PermanenceBase<PlayerData>.Instance.GetItemNum());
		Type("tap Slot1", "tap Slot2", "send SwapDialog OnCombine", "send CombineDialog OnYes", Ui + "OnExitAssembly");
		Start("Assembly");
		// Combining leaves a null at index 1 instead of closing the gap, and that hole survives a
		// save and reload.
		Assert.Null(PlayerData.data.Backpack[1]);
		Assert.Equal(2, PlayerData.data.Backpack[2].itemLevel);
		// GetItemNum returns 3 while the hole still holds its index, so null entries are not
		// counted.
		Assert.Equal(3, PermanenceBase<PlayerData>.Instance.GetItemNum());
	}

	[Fact]
	public void WeaponReleaseMovesTheWeaponToTheBackpack() {
		// Releasing the sword drops ATK from 20 to 8.
		string shown = Start("Assembly", Ui + "OnWeaponRelease");
		Assert.Contains("ATK \"8\"", shown);
		Assert.DoesNotContain("Iron Sword(Clone)", shown);
		Assert.Contains("\"Iron Sword Lv1\"", shown);
		Type(Ui + "OnWeaponRelease");
		// A second release with no weapon adds nothing, so the count is 4 + 1 = 5.
		Assert.Equal(5, PlayerData.data.Backpack.Count);
	}

	[Fact]
	public void LeavingSavesForTheNextStartAndBackGoesToTitle() {
		// After the equip, the backpack holds ids 1, 3, 3, 7. Selling Slot3 (id 7) takes metals
		// from 100 to 180.
		Start("Assembly", "tap Slot0", "send DTapDialog OnEquip", Ui + "CheckSell true", "tap Slot3", "send DTapDialog OnSell", Ui + "OnExitAssembly");
		Assert.Contains("-- scene Field", log.ToString());
		string again = Start("Assembly");
		Assert.Contains("Head mesh=Steel Head", again);
		Assert.Contains("Metals \"180\"", again);
		Assert.Equal(new[] { 1, 3, 3 }, PlayerData.data.Backpack.Select(i => i.baseItemID));
		Type(Ui + "OnBack");
		Assert.Equal("Title", Application.loadedLevelName);
	}

	[Fact]
	public void DragTurnsTheRobot() {
		// A pan of 0.5 turns the robot by -45 degrees.
		Assert.Contains("Bots(Clone) rot=(0, -45, 0)", Start("Assembly", "pan Turntable 0.5"));
	}

	[Fact]
	public void DebugPartsJoinTheBackpack() {
		Start("Assembly", "send AsssembleDebug GetPartsDebug");
		// The debug parts, ids 9 and 10, are appended after the four saved entries.
		Assert.Equal(new[] { 9, 10 }, PlayerData.data.Backpack.Skip(4).Select(i => i.baseItemID));
	}
}
