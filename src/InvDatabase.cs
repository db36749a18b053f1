/*
 * Item catalogue on the persistent managers; FindByID gives the first entry with the id, or null.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// The item catalogue.
/// </summary>
public class InvDatabase : PermanenceBase<InvDatabase> {
	
	public List<InvBaseItem> items;
	
	public static InvBaseItem FindByID(int id){
		return Instance.items.Find(item => item.id == id);
	}
}
