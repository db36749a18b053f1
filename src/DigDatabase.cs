/*
 * Persistent table of dig stages. Each stage holds a dig damage value and a list of items with
 * percentages. GetData returns the entry at the stage index, and an out-of-range stage throws from
 * the list indexer.
 */
using UnityEngine;
using System.Collections.Generic;

public class DigDatabase : PermanenceBase<DigDatabase> {
	
	[System.Serializable]
	public class DigScale{
		public InvGameItem item;
		public float percent;
	}
	
	[System.Serializable]
	public class Data{
		public float dig_damage;
		
		public List<DigScale> dig_scale_data;
	}
	
	[System.Serializable]
	public class MainData{
		public List<Data> datas;
	}
	
	public MainData data;
	
	public DigDatabase(){
		
		
	}
	
	public Data GetData(int stage){
		return data.datas[stage];
	}
	
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	

}
