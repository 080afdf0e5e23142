/*
 * A timed message panel whose TextMesh child shows the message text. displayTime holds an HHMM
 * time that MessageManager compares with game time, and timeToLive is counted down by the manager.
 */
using UnityEngine;

public class Message : MonoBehaviour {

	public float timeToLive;
	public string message;
	public float displayTime;
	
	// Use this for initialization
	void Start () {
		TextMesh messageText = GetComponentInChildren<TextMesh>();
		messageText.text = message;
	}
	
	// Update is called once per frame
	void Update () {
	}
	
	public void SelfDestruct()
	{
		Transform[] allChildren = GetComponentsInChildren<Transform>();
		foreach(Transform t in allChildren)
		{
			Destroy(t.gameObject);
		}
		Destroy(gameObject);
	}
	
	public System.DateTime GetDisplayTime()
	{
		// The hour is displayTime divided by 100 and the minute is the remainder, so 1435 gives
		// 14:35. The minute must stay below 60 or the DateTime constructor throws.
		return new System.DateTime(2011, 1, 11, (int)displayTime/100, (int)displayTime%100, 0);
	}
	
	public void SetText(string text)
	{
		string newText = string.Empty;
		// Wraps text at about 30 characters per line by splitting on whitespace.
		int charLimit = text.Length/30;
		
		string[] words = text.Split();
		int incr_charLimit = 0;
		foreach(string word in words)
		{
			print ("newText = " + newText);
			print ("word = " + word);
			// The threshold is measured on the whole accumulated string, line breaks included.
			// Three 9-letter words fill 30 characters, so the fourth starts a new line; the next
			// break comes once the total passes 60.
			if((newText + word).Length > incr_charLimit*30 + 30)
			{
				newText += "\r\n"+ word +" ";
				incr_charLimit ++;
			}
			else
			{
				newText += word + " ";
			}
		}
		message = newText;
		TextMesh messageText = GetComponentInChildren<TextMesh>();
		messageText.text = message;
	}
}
