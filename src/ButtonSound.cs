/*
 * A pointer handler that only logs clicks; pointer down and up are accepted but do nothing.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class ButtonSound : MonoBehaviour, IPointerClickHandler, IPointerDownHandler, IPointerUpHandler
{
    public void OnPointerDown(PointerEventData eventData)
    {
    }

    public void OnPointerUp(PointerEventData eventData)
    { }

    public void OnPointerClick(PointerEventData eventData)
    {
        Debug.Log("Clicked!");
        // selectedObject can be null, so the log falls back to "nothing".
        Debug.Log("clicked on " + (eventData.selectedObject != null ? eventData.selectedObject.name : "nothing"));
    }
}
