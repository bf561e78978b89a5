/*
 * Opens the native share sheet with a message and image and runs a caller's callback when it
 * closes. It also keeps a persisted on/off share setting. ShareMedia stores the callback and
 * canvas in static fields that FinishedShare reads, so only the latest pending share is tracked.
 */
using UnityEngine;
using VoxelBusters.NativePlugins;

public static class SocialShareState
{
	public const string SOCIAL_SHARE_ENABLED_KEY = "SOCIAL_SHARE_ENABLED";

	private static bool? _socialShareEnabled;
	public static bool socialShareEnabled
	{
		get
		{
			// The value is loaded once and cached; the setter updates both the cache and
			// PlayerPrefs.
			if (_socialShareEnabled == null)
			{
				if (!PlayerPrefs.HasKey(SOCIAL_SHARE_ENABLED_KEY))
				{
					// The cache is still null here, so this writes 0 and the setting defaults to
					// false.
					PlayerPrefs.SetInt(SOCIAL_SHARE_ENABLED_KEY, _socialShareEnabled == true ? 1 : 0);
				}

				_socialShareEnabled = PlayerPrefs.GetInt(SOCIAL_SHARE_ENABLED_KEY) == 1 ? true : false;
			}

			return (bool)_socialShareEnabled;
		}

		set
		{
			_socialShareEnabled = value;
			PlayerPrefs.SetInt(SOCIAL_SHARE_ENABLED_KEY, (bool)_socialShareEnabled ? 1 : 0);
		}
	}

	static System.Action rewardCallback;
    static CanvasGroup canvasToDisable = null;

    public static void ShareMedia(string message, Texture2D texture, CanvasGroup toDisable = null, System.Action endCallback = null)
	{
		rewardCallback = endCallback;

        canvasToDisable = toDisable;
        // Create share instance
        ShareSheet _shareSheet = new ShareSheet();

        // Set your share content
        _shareSheet.Text = message;
        _shareSheet.AttachImage(texture);
        _shareSheet.URL = null;
		

        // On iPad, share popup is rendered inside a popover. Specify point at which popover tip should be rendered.
        NPBinding.UI.SetPopoverPointAtLastTouchPosition();

        // Share your content
        NPBinding.Sharing.ShowView(_shareSheet, FinishedShare);
    }

    /// <summary>
    /// Runs the reward callback whatever _result reports, then hides the canvas passed to
    /// ShareMedia.
    /// </summary>
    public static void FinishedShare(eShareResult _result)
	{
        if (rewardCallback != null)
        {
            rewardCallback();
        }

        if (canvasToDisable != null)
        {
            canvasToDisable.alpha = 0;
            canvasToDisable.interactable = false;
        }
	}
}
