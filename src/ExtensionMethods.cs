/*
 * Extension methods that set the text of TextMeshPro labels and input fields. The input-field
 * version first switches to LanguageWizard.CurrentFont when its font asset differs, while the
 * label version only assigns the text.
 */
using UnityEngine;
using TMPro;

public static class ExtensionMethods
{
    public static void UpdateText(this TextMeshProUGUI label, string text, int MaterialId = 0)
    {
        if (label.font != LanguageWizard.CurrentFont)
        {
        }

        label.text = text;
    }

    public static void UpdateText(this TMP_InputField label, string text, int MaterialId = 0)
    {
        if (label.fontAsset != LanguageWizard.CurrentFont)
        {
            label.SetGlobalFontAsset(LanguageWizard.CurrentFont);
        }

        label.text = text;
    }
}
