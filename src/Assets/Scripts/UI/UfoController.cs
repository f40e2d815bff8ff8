/*
 * Acts as a virtual stick. A drag stores the finger's offset from the stick, cut to radius, and a
 * pointer up sets the offset back to zero.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class UfoController : MonoBehaviour, IDragHandler, IPointerUpHandler
{
    public float radius;

    private float deltaX;
    private float deltaY;

    public void OnDrag(PointerEventData pED)
    {
        deltaX = pED.position.x - transform.position.x;
        deltaY = pED.position.y - transform.position.y;
        float distance = Vector2.Distance(pED.position, transform.position);
        // For example, with radius 50 and offset (60, 80) the distance is 100, so the offset
        // scales to (30, 40) and keeps its direction.
        if (distance > radius)
        {
            deltaX = deltaX * radius / distance;
            deltaY = deltaY * radius / distance;
        }
    }

    public void OnPointerUp(PointerEventData pED)
    {
        deltaX = 0;
        deltaY = 0;
    }

    public float GetDeltaX()
    {
        return deltaX;
    }

    public float GetDeltaY()
    {
        return deltaY;
    }
}
