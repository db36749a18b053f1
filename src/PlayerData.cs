using UnityEngine;
using System.Collections.Generic;
using System.IO;
using System.Xml.Serialization;

/// <summary>
/// The player's progress, backpack and robot. Awake loads the save, or the new-game state when there
/// is none; Save writes it.
/// </summary>
public class PlayerData : PermanenceBase<PlayerData> {
	
	[System.Serializable]
	public class Data{
		public int Progress;
		public int HuntingField;
		public int Metals;
		public int BusteredEnemies;
		public List<InvGameItem> Backpack;
		/// <summary>
		/// Indexed by tutorial id; 0 is not done yet.
		/// </summary>
		public int[] Tutorials;
		public PlayerBots Bots;
	}
	
	public static Data data;
	
	public static PlayerBots BotsData{
		get{ return data.Bots; }
	}
	
	public Data newgame;
	
	private static string SavePath{
		get{ return Path.Combine(Application.persistentDataPath, "PlayerData.xml"); }
	}
	
	void Awake(){
		data = new Data();
		if(File.Exists(SavePath)){
			using(FileStream stream = File.OpenRead(SavePath)){
				data = (Data)new XmlSerializer(typeof(Data)).Deserialize(stream);
			}
		}
		else{
			CopyTool.DeepCopy(data, newgame);
		}
	}
	
	public void Save(){
		Directory.CreateDirectory(Application.persistentDataPath);
		using(FileStream stream = File.Create(SavePath)){
			new XmlSerializer(typeof(Data)).Serialize(stream, data);
		}
	}
	
	/// <summary>
	/// Returns the earlier state and marks tutorial no as done.
	/// </summary>
	public int DidTutorial(int no){
		int ret = data.Tutorials[no];
		data.Tutorials[no] = 1;
		return ret;
	}
	
	public int CheckTutorial(int no){
		return data.Tutorials[no];
	}
	
	/// <summary>
	/// Holes that a combine leaves in the backpack don't count.
	/// </summary>
	public int GetItemNum(){
		return data.Backpack.FindAll(item => item != null).Count;
	}
	
	public void AddItem(InvGameItem item){
		data.Backpack.Add(item);
	}
	
	/// <summary>
	/// A negative num pays.
	/// </summary>
	public void AddToken(int num){
		data.Metals += num;
	}
	
	public bool CheckToken(int num){
		return data.Metals >= num;
	}
}
