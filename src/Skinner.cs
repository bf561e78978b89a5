/*
 * Holds the inspector data that maps axolotl colours and ages to materials, sprites and gill data,
 * and exposes it through a lazily found singleton. Lookups index the arrays by the integer value
 * of eAxolType, so every array must be ordered by that enum.
 */
using UnityEngine;

[System.Serializable]
public class AxolMaterialPair
{
	public Material main;
	public int[] gillId;
	public int[] patternId;
}

[System.Serializable]
public class AxolAdultType
{
	[SerializeField]
	public AxolMaterialPair[] materials;
}

[System.Serializable]
public class AxolPattern
{
	[SerializeField]
	public Sprite[] bodyParts;
}

[System.Serializable]
public class AxolGills
{
	[SerializeField]
	public int gillID;

	public Sprite gillsSprites;
	public Material gillsMaterials;
}

public class Skinner : MonoBehaviour
{
	public AxolotlType[] axolotls;
	public Sprite[] eggs;

	public Sprite[] eggEmoji;


	[SerializeField] AxolMaterialPair[] babyPairs;
	[SerializeField] AxolMaterialPair[] childPairs;
	/// <summary>
	/// For each colour branch, a list of adult material variants; the first is used as the branch's
	/// default.
	/// </summary>
	[SerializeField] public AxolAdultType[] adultPairs;
	[SerializeField] public AxolPattern[] adultPattern;
	public AxolGills[] adultGills;

	private static Skinner _instance;

	public static System.Action <int> NewSkinUnlocked;
	
	public Color[] axolotlSimplifiedColors;

	/// <summary>
	/// Finds the scene's Skinner on first access and caches it; returns null if none exists.
	/// </summary>
	public static Skinner instance
	{
		get
		{
			if (_instance == null)
			{
				_instance = FindObjectOfType<Skinner>();
			}

			return _instance;
		}
	}

	/// <summary>
	/// Compares the current identifier as an int against iD; returns null when no entry matches.
	/// </summary>
	public AxolotlType GetCurrentAxolotl()
	{
		for (int i = 0; i < axolotls.Length; i++)
		{
			if ((int)AxolotlEvolution.GetAxolotlIdentifier() == axolotls[i].iD)
			{
				return axolotls[i];
			}
		}

		return null;
	}

	public AxolotlType GetSpecificAxolotl(eAxolType axolType)
	{
		for (int i = 0; i < axolotls.Length; i++)
		{
			if (axolotls[i].identifier == axolType)
			{
				return axolotls[i];
			}
		}

		return null;
	}

	public AxolMaterialPair GetMaterial(eAxolotlAge age, eAxolType color)
	{

		switch (age)
		{
			case eAxolotlAge.BABY:

				return babyPairs[(int)color];

			case eAxolotlAge.CHILD:

				return childPairs[(int)color];

			case eAxolotlAge.ADULT:

				Debug.Log((int)color);

				return adultPairs[(int)color].materials[0];

			// Any other age falls back to the baby material.
			default:

				return babyPairs[(int)color];
		}
	}

	/// <summary>
	/// Branch selects the colour branch and LocalID the variant within it.
	/// </summary>
	public AxolMaterialPair GetRawAdultMaterial(int Branch, int LocalID)
	{
		return adultPairs[Branch].materials[LocalID];
	}

	public Material GetColorlMaterial(eAxolType type)
	{
		return adultPairs[(int)type].materials[0].main;
	}
}
