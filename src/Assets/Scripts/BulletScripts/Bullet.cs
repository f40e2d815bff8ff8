/*
 * Holds a bullet's power and id, which the SetBullet RPC sets.
 */
using UnityEngine;

public class Bullet : MonoBehaviour {
	public int power;
	public int id;
	public int GetPower(){
		return power;
	}
	public int GetID(){
		return id;
	}
	[RPC]
	public void SetBullet(int p, int i){
		power = p;
		id = i;
	}
}
