/*
 * Holds the field definitions. ChoiceEnemy picks an enemy id for a field by passing that field's
 * EnemyScale entries to ArrayRandom.
 */
using UnityEngine;

public class FieldDatabase : Singleton<FieldDatabase> {
	
	public enum TIME{
		NOON,
		SUN_SET,
	}
	
	[System.Serializable]
	public class FieldData{
		public string name; //fieldの名前
		public GameObject prefab;//世界の情報
		public int dig_price;
		public TIME time;
		
		public EnemyScale[] enemys;
	}
	
	[System.Serializable]
	public class EnemyScale : ArrayRandom<EnemyData>{}
	
	
	[System.Serializable]
	public class EnemyData{
		public int id;
	}
	
	public FieldData[] datas;
	
	public int ChoiceEnemy(int field_id){
		// field_id indexes datas directly; an id past the array throws.
		return ArrayRandom<EnemyData>.GetElement(datas[field_id].enemys).id;
	}

	
}
