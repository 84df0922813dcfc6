using UnityEngine;

public class TextCounter : MonoBehaviour {

	public UnityEngine.UI.Text text;

	// Use this for initialization
	void Start () {
	
	}

	public void SetValue (string value){

		// Falls back to the Text on this object when none is assigned.
		if (!text){
			text = GetComponent<UnityEngine.UI.Text>();
		}

		text.text = value;
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
