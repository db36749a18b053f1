/// <summary>
/// One stat bonus of an item: which stat, and by how much.
/// </summary>
[System.Serializable]
public class InvStat {
	
	public enum Identifier{
		Defence,
		Health,
		Weight,
		Attack,
		Acc,
	}
	
	public Identifier id;
	public int amount;
}
