/*
 * Flag button that saves its language on tap and tints itself with isActive or notActive by
 * whether its language is the current one, redrawing on enable and on each LanguageChanged event.
 */
using UnityEngine.UI;
using UnityEngine;

public class LanguageButton : MonoBehaviour
{
    public SystemLanguage language;
    public Button button;
    Image flag;
    public Color notActive;
    public Color isActive;

    void Start()
    {
        if (button == null)
        {
            button = GetComponent<Button>();
        }

        button.onClick.AddListener(OnTap);

        // Subscribed from Start until OnDestroy, so the button stays registered while disabled.
        LanguageWizard.LanguageChanged += DrawLanguage;
    }

    void OnDestroy()
    {
        LanguageWizard.LanguageChanged -= DrawLanguage;
    }

    void OnEnable()
    {
        DrawLanguage();
    }

    void DrawLanguage()
    {
        bool set = (language != LanguageWizard.currentLanguage) ? false : true; // IF it's different than active language, put false. Otherwise put true

        if (flag == null)
        {
            flag = this.GetComponent<Image>();
        }

        if (!set)
        {
            flag.color = notActive;
        }
        else
        {
            flag.color = isActive;
        }
    }

    void OnTap()
    {
        LanguageWizard.SetLanguage(language);
    }
}
