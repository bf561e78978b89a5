/*
 * Editor-created asset storing one food's id, premium flag, price and feed amount.
 */
using UnityEngine;

[CreateAssetMenu(fileName = "FoodData", menuName = "FoodDatas/Data", order = 0)]
public class FoodScriptableObj : ScriptableObject
{
	public int id;
	public bool isPremium;
	public int price;
	public float feedAmmount;
}
