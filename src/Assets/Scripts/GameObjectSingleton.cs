using UnityEngine;

/// <summary>
/// Holds a reference assigned in the inspector and hands it out through GetGameObject.
/// </summary>
public class GameObjectSingleton : MonoBehaviour {

    public GameObject parentObject;

	// Use this for initialization
	void Start () {
	}
	
	// Update is called once per frame
	void Update () {
	}

    public GameObject GetGameObject()
    {
        return parentObject;
    }
}
