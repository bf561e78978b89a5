/*
 * Offers one action per chest state. On enable it shows Open when any slot is Ready, otherwise
 * Trigger when any is Brewing, and makes Unlock usable when any is Locked. Each Try method taps
 * the first slot in its state and closes the popup, or does nothing when no slot matches.
 */
using UnityEngine;
using UnityEngine.UI;

public class PopUpChest : MonoBehaviour
{
	public ChestSlot[] slots;
	public Button OpenButton;
	public Button TriggerButton;
	public Button UnlockButton;
	public void OnEnable()
	{
		OpenButton.gameObject.SetActive(false); 
		for(int i = 0; i < slots.Length; i++)
		{
			if (slots[i].state == eChestSlotState.Ready)
			{
				OpenButton.gameObject.SetActive(true);
			}
		}
		// Ready takes priority, so Open and Trigger are never shown together.
		if (!OpenButton.gameObject.activeInHierarchy)
		{
			TriggerButton.gameObject.SetActive(false);
			for (int i = 0; i < slots.Length; i++)
			{
				if (slots[i].state == eChestSlotState.Brewing)
				{
					TriggerButton.gameObject.SetActive(true);
					break;
				}
			}
		}
		else
		{
			TriggerButton.gameObject.SetActive(false);
		}

		UnlockButton.interactable = false;
		for(int i = 0; i < slots.Length; i++)
		{
			if (slots[i].state == eChestSlotState.Locked)
			{
				UnlockButton.interactable = true;
				break;
			}
		}

	}

	public void TryOpenSlot()
	{
		// Scans in array order, so with two Ready slots each use opens only the one with the lower
		// index.
		for (int i = 0; i < slots.Length; i++)
		{
			if (slots[i].state == eChestSlotState.Ready)
			{
				slots[i].OnTap();
				Disable();
				return;
			}
		}
	}

	public void TryTriggerSlot()
	{
		for(int i = 0; i < slots.Length; i++)
		{
			if (slots[i].state == eChestSlotState.Brewing)
			{
				slots[i].OnTap();
				Disable();
				return;
			}
		}
	}

	public void TryUnlockSlot()
	{
		for (int i = 0; i < slots.Length; i++)
		{
			if(slots[i].state == eChestSlotState.Locked)
			{
				slots[i].OnTap();
				Disable();
				return;
			}
		}
	}

	public void Disable()
	{
		gameObject.SetActive(false);
	}
}
