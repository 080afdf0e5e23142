/*
 * Handles clicks on the conveyor control box. When the first button is clicked while the conveyor
 * is stopped, the current computer is scored and the line moves on.
 */
using UnityEngine;

public class ConveyorControlBox : MonoBehaviour {
	SpriteButton[] buttons;
	CurrentComputerDetector computerDetector;
	Conveyor conveyor;

	// Use this for initialization
	void Start () {
		SpriteButton[] sButtons = GetComponentsInChildren<SpriteButton>();
		computerDetector = GetComponentInChildren<CurrentComputerDetector>();
        conveyor = FindObjectOfType<Conveyor>();
		buttons = new SpriteButton[sButtons.Length];
		foreach(SpriteButton b in sButtons){
			// Each button is stored at its own buttonIndex, so the indexes must run from 0 to
			// Length-1 with no repeats.
			buttons[b.buttonIndex] = b;
		}
	}
	
	// Update is called once per frame
	void Update () {
		if(Input.GetMouseButtonDown(0)){
			if(buttons[0].IsMouseOver()){
				if(conveyor.Ready()){
					// Scoring comes before the move, so the computer in front of the detector is
					// the one that gets judged.
					computerDetector.ScoreComputer();
					conveyor.Forward();
				}
			}
			else if(buttons[1].IsMouseOver()){
			}
		}
	}
}
