/*
 * Level-select screen: a button for each day is unlocked according to saved progress, and clicking
 * one loads that day's scene. The button at index levelCt returns to the main menu.
 */
using UnityEngine;

public class LevelSelect : MonoBehaviour {
    const int levelCt = 10;
	SpriteButton[] buttons;
	PlayerProgress progress;
	// Use this for initialization
	void Start () {
		progress = PlayerProgress.Load("player.dat");
		SpriteButton[] allButtons = GetComponentsInChildren<SpriteButton>();
		// Buttons are slotted by their buttonIndex into an array sized to the button count, so
		// indices must be distinct and run from 0 to count minus 1.
		buttons = new SpriteButton[allButtons.Length];
		foreach(SpriteButton b in allButtons)
		{
			buttons[b.buttonIndex] = b;
			// A button is unlocked when its index is at most the highest completed level. For
			// example, a highest level of 2 enables indices 0 to 2, that is Day1 to Day3.
			if(b.buttonIndex <= progress.GetHighestLevelCompleted())
			{
				b.Enable();
			}
		}
	}
	
	// Update is called once per frame
	void Update () {
		if(Input.GetMouseButtonDown(0))
		{
			// Disabled buttons never report mouse-over, so clicks on locked days fall through.
			// Indices 0 to 9 map to Day1 to Day10 and index 10 to MainMenu, so 11 buttons are
			// expected.
			if(buttons[0].IsMouseOver()) {
                Application.LoadLevel("Day1");
			} else if(buttons[1].IsMouseOver()) {
				Application.LoadLevel("Day2");
			} else if(buttons[2].IsMouseOver()) {
				Application.LoadLevel("Day3");
			} else if(buttons[3].IsMouseOver()) {
				Application.LoadLevel("Day4");
			} else if(buttons[4].IsMouseOver()) {
				Application.LoadLevel("Day5");
			} else if(buttons[5].IsMouseOver()) {
				Application.LoadLevel("Day6");
			} else if(buttons[6].IsMouseOver()) {
				Application.LoadLevel("Day7");
			} else if(buttons[7].IsMouseOver()) {
				Application.LoadLevel("Day8");
			} else if(buttons[8].IsMouseOver()) {
				Application.LoadLevel("Day9");
			} else if(buttons[9].IsMouseOver()) {
				Application.LoadLevel("Day10");
			} else if(buttons[levelCt].IsMouseOver()) {
				Application.LoadLevel("MainMenu");
			}
		}
	}
}
