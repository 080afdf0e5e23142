/*
 * Pause overlay. TogglePauseState shows or hides it, but the change happens only if the Timer
 * accepts the pause or unpause. While paused, its buttons resume, toggle mute, or return to the
 * main menu.
 */
using UnityEngine;

public class PauseMenu : MonoBehaviour {
	public Vector3 showPosition;
	public Vector3 hidePosition;	
	Timer timer;
	bool gamePaused;
	SpriteButton[] buttons;
	AudioController audioController;
	
	// Use this for initialization
	void Start () {
		// This overwrites any inspector value, so hiding always returns the menu to where it
		// started.
		hidePosition = transform.localPosition;
		timer = FindObjectOfType<Timer>();
		gamePaused = false;
		SpriteButton[] getButtons = GetComponentsInChildren<SpriteButton>();
		// Buttons are slotted by buttonIndex into an array sized to the count, so indices must run
		// from 0 to count minus 1.
		buttons = new SpriteButton[getButtons.Length];
		foreach(SpriteButton button in getButtons)
		{
			buttons[button.buttonIndex] = button;
		}
		audioController = FindObjectOfType<AudioController>();
	}
	
	// Update is called once per frame
	void Update () {
		if(gamePaused && Input.GetMouseButtonDown(0))
		{
			// Clicks are handled only while paused: index 0 resumes, 1 toggles mute, and 2 loads
			// MainMenu.
			if(buttons[0].IsMouseOver()) {
				UnPauseGame();
			} else if(buttons[1].IsMouseOver()) {
				audioController.ToggleMute();
			} else if(buttons[2].IsMouseOver()) {
				Application.LoadLevel("MainMenu");
			}
		}
	}
	
	public void TogglePauseState() {
		if(gamePaused) {
			UnPauseGame();
		} else {
			PauseGame();
		}
	}
	
	void PauseGame() {
		// The game counts as paused only if the Timer agrees. A false result leaves both the state
		// and the position unchanged.
		if(timer.PauseTimer()) {
			gamePaused = true;
			transform.localPosition = showPosition;
		}
	}
	
	void UnPauseGame() {
		if(timer.UnPauseTimer()) {
			gamePaused = false;
			transform.localPosition = hidePosition;
		}
	}
}
