/*
 * Persistent tutorial texts. Each Data is a list of Sequences, and each Sequence's message list is
 * indexed by Locale.
 */
using UnityEngine;
using System.Collections.Generic;

public class TutorialDatabase : PermanenceBase<TutorialDatabase> {
	
	public enum Locale{
		English,
		Japanese,
		Max,
	}
	
	[System.Serializable]
	public class Sequence{
		public List<string> message;
		
		public string GetLocalized(){
			
			// Japanese is chosen only when the current language is exactly Japanese; every other
			// language falls back to the English entry.
			if(Localization.instance.currentLanguage.Equals("Japanese")){
				return message[(int)Locale.Japanese];
			}
			
			return message[(int)Locale.English];			
		}
				
	}
	
	[System.Serializable]
	public class Data{
		public List<Sequence> seqs;
	}
		
	[System.Serializable]
	public class DataRoot{
		public List<Data> datas;
	}
	
	public DataRoot root;
	
	public List<Data> datas{
		get{return root.datas;}
	}
	
}
