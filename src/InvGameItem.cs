/// <summary>
/// An item the player holds: a catalogue id and a level. Id 0 is no item.
/// </summary>
[System.Serializable]
public class InvGameItem {
	
	public int baseItemID;
	public int itemLevel = 1;
	
	public InvGameItem(){
	}
	
	public InvGameItem(int id){
		baseItemID = id;
	}
	
	public InvBaseItem baseItem{
		get{ return InvDatabase.FindByID(baseItemID); }
	}
	
	public string name{
		get{ return baseItem.name; }
	}
}
