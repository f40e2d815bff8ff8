/*
 * Moves a networked bullet along its local right axis every frame. Only on the owning client, it
 * destroys the bullet through Photon when ConnectServer reports GetDestroyBullet or the bullet
 * enters a "Block" trigger.
 */
using UnityEngine;
public class BulletTransform : MonoBehaviour {


	public int speed;
	public string bulletPlayer;
	string bulletTeam;
	private PhotonView photonView;
	ConnectServer cS = new ConnectServer ();
	public BulletTransform(string bP, string bT){
		bulletPlayer = bP;
		bulletTeam = bT;
	}
	void Awake(){
		photonView = this.gameObject.GetComponent<PhotonView> ();
		cS = GameObject.Find ("Canvas").GetComponent<ConnectServer> ();
	}
	void Start(){
		// Records the Photon owner's name for GetName.
		bulletPlayer = photonView.owner.name;
	}
	void Update () {
		transform.Translate (Vector3.right * speed * Time.deltaTime);
		if (cS.GetDestroyBullet () && photonView.isMine) {
			PhotonNetwork.Destroy (photonView.gameObject);
		}
	}
	void  OnTriggerEnter2D (Collider2D c){
		if (c.gameObject.tag == "Block" && photonView.isMine) {
			PhotonNetwork.Destroy (photonView.gameObject);
		}
	}
	[RPC]
	public string GetName(){
		return bulletPlayer;
	}
}
