/*
 * Tracks the on-screen fire button. fired is true while the pointer is down, and each press sets a
 * shot allowance that MatchController spends through SetFiredOnce.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class FireButton : MonoBehaviour, IPointerDownHandler, IPointerUpHandler
{
    private bool fired;
    private int firedOnce;

    private ConnectServer cS = new ConnectServer();

    void Awake()
    {
        cS = GameObject.Find("Canvas").GetComponent<ConnectServer>();
    }

    public void OnPointerDown(PointerEventData pED)
    {
        Debug.Log("pDown");
        fired = true;
        if (cS.GetDivided())
        {
            // A press allows two shots while divided and one otherwise.
            firedOnce = 2;
        }
        else
        {
            firedOnce = 1;
        }
    }

    public void OnPointerUp(PointerEventData pED)
    {
        Debug.Log("pUp");
        fired = false;
    }

    public bool GetFired()
    {
        return fired;
    }

    public void SetFiredOnce()
    {
        firedOnce--;
    }

    public int GetFiredOnce()
    {
        return firedOnce;
    }

}
