using UnityEngine;

public class About : MonoBehaviour {
	// Use this for initialization
	void Start () {
	}
	
	// Update is called once per frame
	void Update () {
		// Either Escape or a left click goes back to the main menu.
		if(Input.GetKeyDown(KeyCode.Escape) || Input.GetMouseButtonDown(0)) {
			Application.LoadLevel("MainMenu");
		}
	}
}
