/*
 * Moves the owner's avatar with force taken from the UFO control's deltas. Each delta is truncated
 * to a whole number and scaled by 100 per second.
 */
using UnityEngine;

public class FollowPlayer : MonoBehaviour {
    public float speed;

    private PhotonView pV;
    private int howManyButton;

    Rigidbody2D rbody;

    UfoController uController;

    void Awake()
    {
        pV = gameObject.GetComponent<PhotonView>();
        rbody = this.gameObject.GetComponent<Rigidbody2D>();

        Debug.Log(Mathf.Clamp(1, 1, 3));

        uController = GameObject.Find("MoveUFO").GetComponent<UfoController>();
        
    }

    void Update()
    {
        if(pV.isMine)
        {
            rbody.drag = 2;

            // Force is added only while |vx| + |vy| is below 6, and drag 2 slows the body, which
            // together limit its speed.
            if (Mathf.Abs(rbody.velocity.x) + Mathf.Abs(rbody.velocity.y) < 6)
            {
                rbody.AddForce(new Vector2(((int)uController.GetDeltaX()) * 100 * Time.deltaTime, ((int)uController.GetDeltaY()) * 100 * Time.deltaTime));
            }
            
        }
    }
}
