/*
 * Relays pointer and drag callbacks from the EventSystem to static events, so other scripts can
 * react to touches on the pet without holding a reference to it. Because the events are static,
 * every PetInput instance raises the same ones. Each handler skips the call when nobody has
 * subscribed.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class PetInput : MonoBehaviour, IPointerClickHandler, IDragHandler, IPointerUpHandler, IPointerEnterHandler, IPointerExitHandler, IBeginDragHandler {
	public delegate void AxolotlInputEvent(PointerEventData data);

	public static event AxolotlInputEvent TapInput;
	public static event AxolotlInputEvent DragInput;
	public static event AxolotlInputEvent DragEnterInput;
	public static event AxolotlInputEvent PointerUpInput;
	public static event AxolotlInputEvent PointerEnterInput;
	public static event AxolotlInputEvent PointerExitInput;

	public void OnPointerClick(PointerEventData data)
	{
		if(TapInput!=null)
			TapInput(data);
	}

	public void OnDrag(PointerEventData data){
		if(DragInput!=null)
			DragInput(data);
	}

	public void OnPointerUp(PointerEventData data){
		if(PointerUpInput!=null)
			PointerUpInput(data);
	}

	public void OnPointerEnter(PointerEventData data){
		if (PointerEnterInput!=null)
		{
			PointerEnterInput(data);
		}
	}

	public void OnPointerExit(PointerEventData data){
		if(PointerExitInput!=null)
			PointerExitInput(data);
	}

	/// <summary>
	/// The start of a drag is reported through DragEnterInput.
	/// </summary>
	public void OnBeginDrag(PointerEventData data){
		if(DragEnterInput!=null)
			DragEnterInput(data);
	}
}
