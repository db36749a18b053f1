/*
 * Persistent, serializable list of enemy definitions. Each entry is either a Creature with a
 * prefab and stats, or a Bots with per-slot equipment. The indexer and the datas property read the
 * same list that AddEnemy and RemoveEnemy edit.
 */
using UnityEngine;
using System.Collections.Generic;

public class EnemyDatabase : PermanenceBase<EnemyDatabase> {
	
	[System.Serializable]	
	public class Enemy{
		public string name;
		public int metal;
		
		public enum Type{
			Creature,
			Bots,
		}
		
		public Type type;
		public GameObject prefab;
		public  Battler.Status stat;
		public InvGameItem[] botsitem;
		
		public float atk_knockback;
	}
	
	[System.Serializable]
	public class Data{
		public List<Enemy> datas;
	}
	
	public Data _data;
	
	
	public List<Enemy> datas{
		get{ return _data.datas;}
	}
	
	public Enemy this[int i]{
		get{ return _data.datas[i];}
	}
	
	
	public void AddEnemy(){
		_data.datas.Add(new Enemy());
	}
	
	public void RemoveEnemy(int no){
		_data.datas.RemoveAt(no);
	}
	
}
