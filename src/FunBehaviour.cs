/*
 * Shows the LOVE stat, exposed here as funValue, as a 0 to 1 image fill and loads scenes by name.
 * Setting funValue raises FunChanged with the value read back from storage. Start hooks DrawFill
 * into the LOVE event and draws once, and OnDestroy unhooks it.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class FunBehaviour : MonoBehaviour
{
    public static float funValue { get { return AxolotlStats.GetStat(eAxolotlStat.LOVE); } set { AxolotlStats.SetStat(eAxolotlStat.LOVE, value); if (FunChanged != null)FunChanged(funValue); } }
    public delegate void FunDelegate(float value);
    public static FunDelegate FunChanged;
    public const string funValueKey = "FUN_VALUE_";


    public FunTimer funTimer;
    [SerializeField]
    public Image fillImage;


    void Start()
    {
        AxolotlStats.StatEvents[(int)eAxolotlStat.LOVE] += DrawFill;
        DrawFill(funValue);
    }

    private void OnDestroy()
    {
        AxolotlStats.StatEvents[(int)eAxolotlStat.LOVE] -= DrawFill;
    }

    public void StartGame(string sceneName)
    {
        SceneManager.LoadScene(sceneName);
    }
    void DrawFill(float value)
    {
        if(fillImage != null)
            fillImage.fillAmount = Mathf.InverseLerp(0, 100, value);
    }

}
