/*
 * Latches a press: pointer down sets the flag, which stays set until SetSplit clears it.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class SplitButton : MonoBehaviour, IPointerDownHandler
{
    private bool split;

    public void OnPointerDown(PointerEventData pED)
    {
        split = true;
    }

    public bool GetSplit()
    {
        return split;
    }

    public void SetSplit()
    {
        split = false;
    }
}
