using UnityEngine;

public class PauseButton : MonoBehaviour {
	PauseMenu pauseMenu;
	bool mouseOver;
	
	// Use this for initialization
	void Start () {
		pauseMenu = GetComponentInChildren<PauseMenu>();
		mouseOver = false;
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	
	/// <summary>
	/// Mouse-up only toggles pause if the pointer is still over the button.
	/// </summary>
	void OnMouseUp()
	{
		if(mouseOver) {
			pauseMenu.TogglePauseState();
		}		
	}
	
	void OnMouseEnter()
	{
		mouseOver = true;
	}

	void OnMouseExit()
	{
		mouseOver = false;
	}
}
