using UnityEngine;

public class PowerButton : MonoBehaviour {
	public Computer thisComputer;
	private bool mouseOver;
	
	// Use this for initialization
	void Start () {
		mouseOver= false;
	}
	
	// Update is called once per frame
	void Update () {
		// Clicks are read in Update while hovered, not through OnMouseUp.
		if(mouseOver) {
			if(Input.GetMouseButtonDown(0)) {
				thisComputer.PowerOnSelfTest();
			}
		
		}
	}
	
	void OnMouseEnter() {
		mouseOver=true;
	}
	
	void OnMouseExit() {
		mouseOver=false;
	}
}
