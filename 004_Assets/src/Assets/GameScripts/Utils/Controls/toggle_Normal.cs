using UnityEngine;

public class toggle_Normal : Control {

	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
