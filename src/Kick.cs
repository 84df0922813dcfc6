using UnityEngine;


public class Kick : MonoBehaviour {

    /// <summary>
    /// Being const, it is read through the type and needs no instance.
    /// </summary>
    public const float kickForce = 200f;

    // Use this for initialization
    void Start () {
	}
	
	// Update is called once per frame
	void Update () {
		
	}

}
