using UnityEngine;

/// <summary>
/// Returns the material at Index; any Index at or past the array's end falls back to materials[0].
/// </summary>
public class FontMaterialPack : ScriptableObject {

    public Material[] materials;

    public Material GetMaterial(int Index)
    {
        if (Index >= materials.Length)
            return materials[0];
        return materials[Index];
    }
}
