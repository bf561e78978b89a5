/*
 * When enabled, scales the parent by the current age and dresses the pet from the current axolotl
 * returned by Skinner. Eggs get the egg sprite, and babies and children get the colour material on
 * body and gills. Adults get the default material plus per-part sprites.
 */
using UnityEngine;

public class PetSkinController : MonoBehaviour {
	//arrays for bodyPart Sprites
	public SpriteRenderer[] body;
	public SpriteRenderer[] gills;
	[HideInInspector]public SpriteRenderer[] pattern;
	[HideInInspector]public SpriteRenderer[] marks;
	public Material defaultMaterial;
	public SpriteRenderer egg;

	/// <summary>
	/// Indexed by the integer value of currentAge: 0 gives half size, 1 gives 0.65, 2 gives 0.8,
	/// and 3 and 4 give full size; any larger value would throw.
	/// </summary>
	private Vector3[] ageScales = {new Vector3(.5f,.5f,.5f),
										new Vector3(.65f,.65f,.65f),
										new Vector3(.8f,.8f,.8f),
										new Vector3(1f,1f,1f),
										new Vector3(1f,1f,1f)};


	void OnEnable()
	{
		// Requires a parent transform; the scale goes on the parent, so everything under it is
		// resized too.
		transform.parent.localScale = ageScales[(int)ExperienceBehaviour.currentAge];
		// An age without a case here keeps whatever materials and sprites the renderers already
		// had.
		switch (ExperienceBehaviour.currentAge)
		{
			case eAxolotlAge.EGG:
				// The egg renderer is optional; without one the egg case does nothing.
				if(egg!=null)
					egg.sprite = Skinner.instance.GetCurrentAxolotl().egg;
				break;
			case eAxolotlAge.BABY:
				for(int i = 0;i<body.Length;i++){
					body[i].material = Skinner.instance.GetCurrentAxolotl().colorMaterial;
				}
				for(int i = 0;i<gills.Length;i++){
					gills[i].material = Skinner.instance.GetCurrentAxolotl().colorMaterial;
				}
				break;
			case eAxolotlAge.CHILD:
				for(int i = 0;i<body.Length;i++){
					body[i].material = Skinner.instance.GetCurrentAxolotl().colorMaterial;
				}
				for(int i = 0;i<gills.Length;i++){
					gills[i].material = Skinner.instance.GetCurrentAxolotl().colorMaterial;
				}
				
				break;
			case eAxolotlAge.ADULT:
				// Materials are reset before sprites are swapped, and adult parts use
				// defaultMaterial rather than the axolotl's colour material.
				for (int i = 0; i < body.Length; i++)
				{
					body[i].material = defaultMaterial;
				}
				for (int i = 0; i < gills.Length; i++)
				{
					gills[i].sprite = Skinner.instance.GetCurrentAxolotl().mainGills;
					gills[i].material = defaultMaterial;
				}
				// Fixed slots: 0 head, 1 tail, 2 body and 3 to 6 limbs, so body needs at least
				// seven renderers or this throws.
				body[0].sprite = Skinner.instance.GetCurrentAxolotl().head;
				body[1].sprite = Skinner.instance.GetCurrentAxolotl().tail;
				body[2].sprite = Skinner.instance.GetCurrentAxolotl().body;
				body[3].sprite = Skinner.instance.GetCurrentAxolotl().limbs;
				body[4].sprite = Skinner.instance.GetCurrentAxolotl().limbs;
				body[5].sprite = Skinner.instance.GetCurrentAxolotl().limbs;
				body[6].sprite = Skinner.instance.GetCurrentAxolotl().limbs;
				break;
		}
	}

	void ChangeBodyParts(Sprite[] currentParts)
	{
		for (int i = 0; i < body.Length; i++)
		{
			body[i].sprite = currentParts[i];
		}
	}
	void OldCodeForSkinning()
	{
		transform.parent.localScale = ageScales[(int)ExperienceBehaviour.currentAge];
		AxolMaterialPair current = Skinner.instance.GetMaterial(ExperienceBehaviour.currentAge, AxolotlEvolution.GetAxolotlIdentifier());
		if(egg!=null && ExperienceBehaviour.currentAge == eAxolotlAge.EGG)
			egg.sprite = Skinner.instance.eggs[(int)AxolotlEvolution.GetAxolotlIdentifier()];
		for (int i = 0; i < body.Length; i++)
		{
			body[i].material = current.main;
		}
		for (int i = 0; i < gills.Length; i++)
		{
			gills[i].material = current.main;
		}
		for (int i = 0; i < marks.Length; i++)
		{
			marks[i].material = current.main;
		}
		if(ExperienceBehaviour.currentAge == eAxolotlAge.ADULT)
		{
			for (int i = 0; i < gills.Length; i++)
			{
				gills[i].sprite = Skinner.instance.adultGills[AxolotlSkinPrefs.GetGillsID()].gillsSprites;
				gills[i].material = Skinner.instance.adultGills[AxolotlSkinPrefs.GetGillsID()].gillsMaterials;
			}
			for (int i = 0; i < pattern.Length; i++)
			{
				pattern[i].sprite = Skinner.instance.adultPattern[AxolotlSkinPrefs.GetPatternID()].bodyParts[i];
				pattern[i].material = Skinner.instance.adultGills[AxolotlSkinPrefs.GetGillsID()].gillsMaterials;
			}
		}
	}
}
