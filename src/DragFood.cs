using UnityEngine;
using UnityEngine.UI;
using TMPro;
using UnityEngine.EventSystems;

/// <summary>
/// Lets the player drag a food item onto the axolotl. Paid food charges its price when the drag
/// begins, and the item follows the pointer while dragging. On release it snaps back, and a hit on
/// the masked collider feeds the pet through HungerTimer. canDrag is static, so the last drag start
/// decides for every food item.
/// </summary>
public class DragFood : MonoBehaviour, IDragHandler, IEndDragHandler, IBeginDragHandler
{
    public static bool canDrag = true;
    public bool isFree;
    public int price;


	float particleQuantity = 0.2f;
	float expQuantity = 0.2f;
	public Transform startTrans;
	public LayerMask mask;
	public HungerBehaviour hungBehavRef;

	int tutorialSubStep = 0;

	public TextMeshProUGUI priceText;

	private void OnEnable()
    {
		if (!isFree)
		{
			// Free food leaves priceText as it is.
			priceText.text = price.ToString();
		}
    }

	public void OnBeginDrag(PointerEventData eventData)
	{
		AudioManager.instance.PlaySound(eSoundClips.munchD);
		if (isFree)
        {
			canDrag = true;
		}
		else 
		{
            if (CanPurchaseRetry())
            {
                canDrag = true;
            }
            else
            {
                canDrag = false;
                Debug.Log("DONT HAVE MONEY YOU POOR SOUL");
            }            
        }
	}

    public void OnDrag(PointerEventData data)
    {
		if (canDrag)
		{
			MoveFood();
		}
		else {
			Debug.Log("DONT HAVE MONEY YOU POOR SOUL");
		}
	}

	void MoveFood() {		
		SpriteController.instance.ChangeAnimationTo("Amazd Sadness", true);
		// A z of 5 places the food five world units in front of the main camera.
		this.transform.position = Camera.main.ScreenToWorldPoint(new Vector3(Input.mousePosition.x, Input.mousePosition.y, 5));
	}

    private bool CanPurchaseRetry()
    {
        if (Inventory.CanUseCoins(price))
        {
			// Coins are spent here, at the start of the drag, whatever happens on release.
			Inventory.PurchaseWithCoins(price);
            return true;
        }
        return false;
    }

	void IEndDragHandler.OnEndDrag(PointerEventData eventData)
    {
		// The collider is sampled at the dropped position before the item is sent back to
		// startTrans.
		Collider2D colliderClosest = Physics2D.OverlapPoint(transform.position, mask);
		this.transform.position = startTrans.position;
		if (colliderClosest != null)
		{
			SpriteController.instance.ChangeAnimationTo("Amazd Sadness", false);
			SpriteController.instance.ChangeAnimationTo("Eat");
			AudioManager.instance.PlaySound(eSoundClips.munchC);
			
			if (HungerBehaviour.hungerValue < 100f)
            {
				if (!PlayerPrefs.HasKey(TutorialManager.firstTutorialKey))
				{
					particleQuantity = 0.2f;
					expQuantity = 1f;
					ParticleManager.instance.SpawnExperience(expQuantity);

					// During the first tutorial each feed adds 34 points. The first feed plays
					// FEED_WAIT_FILL and the third plays BAR_TUTORIAL, counted per food item.
					HungerTimer.instance.AddValue(34);

					if (tutorialSubStep == 0)
					{
						FirstTutorial.instance.PlayStep(eTutorialStep.FEED_WAIT_FILL);
					}
					else if (tutorialSubStep == 2)
					{
						FirstTutorial.instance.PlayStep(eTutorialStep.BAR_TUTORIAL);
					}											

					tutorialSubStep++;
				}
				else 
				{
					particleQuantity = 0.2f;
					expQuantity = 1f;
					ParticleManager.instance.SpawnExperience(expQuantity);
					// After the tutorial a feed adds 18 points, which is 594 seconds of drain at
					// 33 seconds a point.
					HungerTimer.instance.AddValue(18);
				}

				SpriteController.instance.ChangeAnimationTo("Hungry", false);
				HungerTimer.instance.EnableHungerParticles(ExperienceBehaviour.currentAge, false);
            }
            else if (HungerBehaviour.hungerValue >= 100f)
            {
				HungerBehaviour.hungerValue = 100f;
				hungBehavRef.Finish();
			}
		}
        else
		{
			SpriteController.instance.ChangeAnimationTo("Amazd Sadness", false);		
		}
	}

	void AddFood()
	{
		AxolotlEvolution.AddExp(expQuantity);
	}
}
