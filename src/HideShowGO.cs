/*
 * Component whose methods switch any given GameObject on or off or forward to HyperCrossActions,
 * and which hides a configured object when Escape is pressed.
 */
using UnityEngine;

public class HideShowGO : MonoBehaviour
{
    public GameObject goToHideOnEscape;

    public void HideGameObject(GameObject go)
    {
        go.SetActive(false);
    }

    public void ShowGameObject(GameObject go)
    {
        go.SetActive(true);
    }

    public void ShowCrossPromo()
    {
        HyperCrossActions.instance.ShowCrossPromo();
    }

    void Update()
    {
        // Escape only hides the target while this object is active, and an unset target is
        // ignored.
        if(Input.GetKeyDown(KeyCode.Escape) && gameObject.activeSelf && goToHideOnEscape != null)
        {
            goToHideOnEscape.SetActive(false);
        }
    }
}
