/*
 * The opening memo starts the level's audio. Clicking its button destroys the memo and its
 * children and starts the Timer.
 */
using UnityEngine;

public class StartOfDayMemo : MonoBehaviour {
	SpriteButton button;
	Timer timer;
	// Use this for initialization
	void Start () {
		button = GetComponentInChildren<SpriteButton>();
		timer = FindObjectOfType<Timer>();
		AudioController.Instance.StartLevel();
	}
	
	// Update is called once per frame
	void Update () {
		if(Input.GetMouseButtonDown(0) && button.IsMouseOver())
		{
			Transform[] allChildren = GetComponentsInChildren<Transform>();
			foreach(Transform t in allChildren)
			{
				Destroy(t.gameObject);
			}
			timer.StartTimer();
			Destroy(gameObject);
		}
	}
}
