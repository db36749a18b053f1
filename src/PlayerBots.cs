/*
 * Saved bot state: hp, max hp and one equipped item per slot; Damage gives the missing hp.
 */
using UnityEngine;

[System.Serializable]
public class PlayerBots{
	//メインデータ
	public int hp;
	public int max_hp; 
	public InvGameItem[] Equips = new InvGameItem[(int)InvBaseItem.Slot.TOTAL];
	
	public int Damage(){
		return max_hp - hp;
	}
}
