/*
 * Asset type describing one axolotl color variant: its id, enum identifier, color and race,
 * material, body color, and the sprites for the egg, the emoji and each body part.
 */
using UnityEngine;

[CreateAssetMenu(fileName = "Axolotl_", menuName = "Datas/AxolotlType", order = 0)]
public class AxolotlType : ScriptableObject
{
    public int iD;
    public eAxolType identifier;
    public eColor mainColor;
    public eRaces mainType;
    public Material colorMaterial;
    public Sprite egg;
    public Color bodyColor;
    public Sprite emoji;
    public Sprite emojiBack;
    public Sprite head;
    public Sprite body;
    public Sprite limbs;
    public Sprite tail;
    public Sprite mainGills;

}
