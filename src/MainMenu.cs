/*
 * Main menu: the buttons, slotted by buttonIndex, start a new game, open level select, show About,
 * or quit. Level select is enabled only when saved progress shows a completed level.
 */
using UnityEngine;

public class MainMenu : MonoBehaviour {
	SpriteButton[] buttons;
	PlayerProgress progress;
	// Use this for initialization
	void Start () {
		SpriteButton[] allButtons = GetComponentsInChildren<SpriteButton>();
		buttons = new SpriteButton[allButtons.Length];
		foreach(SpriteButton b in allButtons)
		{
			buttons[b.buttonIndex] = b;
		}		
		// If loading throws, a fresh PlayerProgress is used and button 1 keeps the state it
		// started with.
		try
        {
            progress = PlayerProgress.Load("player.dat");
			if(progress.GetHighestLevelCompleted() > 0)
			{
				buttons[1].Enable();
			}
        }
        catch
        {
            print("Error Loading");
            progress = new PlayerProgress();
        }
		AudioController.Instance.StartMenu();
	}
	
	// Update is called once per frame
	void Update () {
		if(Input.GetMouseButtonDown(0))
		{
			// Index 0 starts Day1, 1 opens LevelSelect, 2 opens About, and 3 quits.
			if(buttons[0].IsMouseOver()) {
                Application.LoadLevel("Day1");
			} else if(buttons[1].IsMouseOver()) {
				Application.LoadLevel("LevelSelect");
			} else if(buttons[2].IsMouseOver()) {
				Application.LoadLevel("About");
			} else if(buttons[3].IsMouseOver()) {
				Application.Quit();
			}
		}
	}
}
