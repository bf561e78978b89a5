using UnityEngine;

/// <summary>
/// Holds the tutorials' saved keys, whether the first tutorial is running, and the UI pieces the
/// tutorials show and hide.
/// </summary>
public class TutorialManager : MonoBehaviour
{
    public static TutorialManager instance;
    public static string firstTutorialKey = "FIRST_TUTORIAL_";
    public static string axologTutorialKey = "AXOLOG_TUTORIAL_";
    public static string chestTutorialKey = "CHEST_TUTORIAL_";
    public static bool OnMainTutorial;

    public GameObject exploreBubble;
    public GameObject chests;
    public GameObject loveBubble;
    public GameObject feedBubble;
    public GameObject showerBubble;
    public GameObject mainUI;

    void Awake()
    {
        instance = this;
    }

    public void SetOnMainTutorial(bool onTutorial)
    {
        OnMainTutorial = onTutorial;
    }
}
