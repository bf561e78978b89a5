/*
 * Stores a web address and opens it with Application.OpenURL when OpenWebPage runs.
 */
using UnityEngine;

public class GoToWeb : MonoBehaviour
{
    public string webpage;
	
	public void OpenWebPage()
	{
		Application.OpenURL(webpage);
	}   

    public void SetWebLink(string value)
    {
        webpage = value;
    }
}
