/*
 * Keeps a TextMeshPro label showing the localized text for id plus a fixed suffix, redrawing
 * whenever LanguageWizard raises LanguageChanged and telling listeners through TextChanged. The
 * second component does the same without touching font or material.
 */
using System.Text;
using TMPro;
using UnityEngine;

public class LanguageLocalize : MonoBehaviour
{
    public TextMeshProUGUI label;
    public string id;
    public string addAtTheEnd;
    public int MaterialId = 0;

    public delegate void LanguageLocalizer(LanguageLocalize LabelLocalizer);
    public event LanguageLocalizer TextChanged;

    void OnEnable()
    {
        // Listening only while enabled, the label redraws here to catch changes made while it was
        // off.
        LanguageWizard.LanguageChanged += DrawText;
        DrawText();
    }

    void DrawText()
    {
        // Font and material come from the current language's cached pack, the material picked by
        // MaterialId.
        label.font = LanguageWizard.CurrentFont;
        label.fontSharedMaterial = LanguageWizard.MaterialPack.GetMaterial(MaterialId);
        StringBuilder sb = new StringBuilder(LanguageWizard.GetGameText(id));
        sb.Append(addAtTheEnd);
        label.UpdateText(sb.ToString());

        if (TextChanged != null)
        {
            TextChanged(this);
        }
    }

    void OnDisable()
    {
        LanguageWizard.LanguageChanged -= DrawText;
    }

}
public class LanguageLocalizeNoMaterial : MonoBehaviour
{
    public TextMeshProUGUI label;
    public string id;
    public string addAtTheEnd;
    public int MaterialId = 0;

    public delegate void LanguageLocalizer(LanguageLocalizeNoMaterial LabelLocalizer);
    public event LanguageLocalizer TextChanged;

    void OnEnable()
    {
        LanguageWizard.LanguageChanged += DrawText;
        DrawText();
    }

    /// <summary>
    /// Unlike the first component, font, material and MaterialId are left alone.
    /// </summary>
    void DrawText()
    {
        StringBuilder sb = new StringBuilder(LanguageWizard.GetGameText(id));
        sb.Append(addAtTheEnd);
        label.UpdateText(sb.ToString());

        if (TextChanged != null)
        {
            TextChanged(this);
        }
    }

    void OnDisable()
    {
        LanguageWizard.LanguageChanged -= DrawText;
    }

}
