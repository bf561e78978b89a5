/*
 * Editor-created pet asset with id, need values, experience, level and face sprites; the static
 * petHunger delegate is shared across all assets.
 */
using UnityEngine;

[CreateAssetMenu(fileName = "Pet", menuName = "Datas", order = 1)]
public class PetData : ScriptableObject
{
	public int iD;
	public int hunger;
	public static Hunger petHunger;
	public delegate void Hunger();
	public int fun;
	public int sleepy;
	public int exp;
	public int lvl;
	public Sprite[] eyesSprites;
	public Sprite[] mouthSprites;
	public int overallNeeds;
}
