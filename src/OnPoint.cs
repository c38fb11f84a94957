/*
 * Receives pointer down and up events for a UI object; neither handler changes any state.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class OnPoint : MonoBehaviour, IPointerDownHandler , IPointerUpHandler
{
    public void OnPointerDown(PointerEventData eventData)
    {
        string.Compare(eventData.pointerEnter.gameObject.name, "UpBtn");
    }

    public void OnPointerUp(PointerEventData eventData)
    {
    }
}
