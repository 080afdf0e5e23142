/*
 * Builds and shows the end-of-day summary, then waits for the player to continue. Start gets the
 * PlayerHand and loads saved progress. Show stops most audio and re-reads the completed and
 * errored computer counts. It fills named TextMesh children, saves progress if the day was passed,
 * and moves the report into view. After Show has run, Update waits for a click on the report's
 * button and either loads nextLevel or reloads the current scene.
 */
using UnityEngine;

public class EndOfDayReport : MonoBehaviour {
private PlayerHand player;
	public Vector2 showPosition;
	PlayerProgress progress;
	public int thisLevelNumber;
	public string nextLevel;
	int score;
	SpriteButton button;
	int completedComputers;
	int computersWithErrors;
	int correctComputers;
	/// <summary>
	/// Pass threshold, compared against completed computers minus those with errors.
	/// </summary>
	public int correctComputersNeeded;
	/// <summary>
	/// Set only by Show, so Update ignores clicks while the report is still off-screen.
	/// </summary>
	bool showing = false;
	// Use this for initialization
	void Start () {
		button = GetComponentInChildren<SpriteButton>();
		player = FindObjectOfType<PlayerHand>();
		completedComputers = player.GetCompletedComputers();
		computersWithErrors = player.GetComputersWithErrors();
		correctComputers = completedComputers - computersWithErrors;

        // If the save file is missing or can't be read, a fresh PlayerProgress is used, so Show
        // can still look up stats and save.
        try
        {
            progress = PlayerProgress.Load("player.dat");
        }
        catch
        {
            progress = new PlayerProgress();
        }
	}
	
	// Update is called once per frame
	void Update () {
		if(showing)
		{
			if(Input.GetMouseButtonDown(0) && button.IsMouseOver()) 
			{
				// A pass loads nextLevel, but if nextLevel is empty or null the click does
				// nothing.
				if(correctComputers >= correctComputersNeeded){
					if(nextLevel != string.Empty && nextLevel != null)
					{
						WaitForSeconds timeToDisplayReport = new WaitForSeconds(2);
						Application.LoadLevel(nextLevel);
					}
				} else {
					// Failed, replay level
					WaitForSeconds timeToDisplayReport = new WaitForSeconds(2);
					// Reloads the current scene by name, so the day restarts from scratch.
					Application.LoadLevel(Application.loadedLevelName);
				}
			}
		}
	}
	
	public void Show()
	{
		// Stops every audio source under the AudioController except the one named Ambience, which
		// keeps playing behind the report.
		AudioSource[] components = AudioController.Instance.GetComponentsInChildren<AudioSource>();
		foreach(AudioSource s in components)
		{
			if(s.name != "Ambience")
			{
				s.Stop ();
			}	
		}
		completedComputers = player.GetCompletedComputers();
		computersWithErrors = player.GetComputersWithErrors();
		// Counts are taken again here because play has gone on since Start. For example, 12
		// completed with 3 errors gives 9 correct.
		correctComputers = completedComputers - computersWithErrors;
		
		
		TextMesh[] allTextMeshes = GetComponentsInChildren<TextMesh>();
		CompletedLevel level = progress.GetCompletedLevelStats(thisLevelNumber);
		score = correctComputers;
		float prevBest = 0;
		// The previous best is the stored score for this level number, or 0 when the level has no
		// saved stats.
		if(level != null) prevBest = level.score;
		string report = string.Empty;
		// The message tier depends on correct computers: under 5, 5 to 9, or 10 and up. The
		// 9-correct example gets the middle message.
		if(score < 5)
		{
           
			report = "Sorry kid, you just don’t have what it takes to \r\nwork here at Vulpseconn. Out of the "+ completedComputers +" computers \r\nyou worked on, you only put "+ correctComputers +" of them together \r\ncorrectly.\r\n\r\nThough you were working for next to nothing, a \r\ntrack record like that would kill our profit \r\nmargin so we’re letting you go. I’m sure \r\nthere‘s some other little boy hanging around \r\noutside that can do a better job. Go back \r\nhome to the rice fields.\r\n\r\nKa Ching\r\n";
		} else if(score < 10) 
		{
			report = "Not a bad result for today, but still plenty\r\nof room for improvement! Against all odds, \r\nyou successfully put together "+ correctComputers +"\r\n of the "+ completedComputers +" computers you worked on.\r\n\r\nWhile these statistics are good, \r\nthey won’t keep us on top. Try \r\nharder tomorrow!\r\n\r\nKa Ching\r\n";
		} else if(score >= 10) 
		{
			report = "Fantastic work today! This is the sort \r\nof effort I’m looking for every day. \r\nYou assembled "+ correctComputers +
				" correctly!\r\n\r\nKeep this up and we’ll have you off of \r\nthe assembly line in no time.\r\n\r\nKa Ching\r\n";
		}

		// Children are matched by exact object name, and a TextMesh whose name matches no case
		// keeps its current text.
		for(int i = 0; i < allTextMeshes.Length; i++)
		{
			switch (allTextMeshes[i].name)
			{
			case "txtComputersComplete":
				allTextMeshes[i].text = completedComputers + string.Empty;
				break;
			case "txtComputersCorrect":
				allTextMeshes[i].text = correctComputers + string.Empty;
				break;
			case "txtComputerswithErrors":
				allTextMeshes[i].text = computersWithErrors + string.Empty;
				break;
			case "txtScore":
				// The displayed score comes from CompletedLevel.CalculateScore, not from the score
				// field that picks the message.
				allTextMeshes[i].text = string.Empty + CompletedLevel.CalculateScore(completedComputers, computersWithErrors);
				break;
			case "txtPrevBest":
				allTextMeshes[i].text = string.Empty + prevBest;
				break;
			case "txtCorrectComputersNeeded":
				allTextMeshes[i].text = string.Empty + correctComputersNeeded;
				break;
			case "txtEndReport":
				allTextMeshes[i].text = report;
				break;
			}
		}
		// Progress is saved as soon as a passing report opens, before the player clicks; a failed
		// day saves nothing.
		if(correctComputersNeeded <= correctComputers) // if they've completed the day
		{
			progress.CompleteLevel(thisLevelNumber, player.GetCompletedComputers(), player.GetComputersWithErrors());
			PlayerProgress.Save("player.dat", progress);
		}
		showing = true;
		transform.position = showPosition;
	}
}
