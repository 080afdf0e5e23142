using UnityEngine;

/// <summary>
/// A menu of the menu bar; a click opens or closes it, and it slides down to open and back up to
/// close a fixed step each frame.
/// </summary>
public class CollapsingMenu : MonoBehaviour {

	float slideSpeed = 0.5f;
	public float distanceToOpen;
	MenuState state;
	Vector2 startPos;
	bool mouseOver;

	// Use this for initialization
	void Start () {
		startPos = transform.position;
		state = MenuState.CLOSED;
	}
	
	// Update is called once per frame
	void Update () {
		switch(state) {
			case MenuState.OPENING:
				if(transform.position.y <= startPos.y - distanceToOpen) {
					state = MenuState.OPENED;
				} else {
					transform.Translate(new Vector3(0, -1*slideSpeed, 0));
				}
				break;
			case MenuState.CLOSING:
				if(transform.position.y >= startPos.y) {
					state = MenuState.CLOSED;
				} else {
					transform.Translate(new Vector3(0, slideSpeed, 0));
				}
				break;
		}

		if(mouseOver && Input.GetMouseButtonDown(0))
		{
			if(IsOpenedOrOpening()) {
				Close();
			} else {
				Open();
			}
		}
	}

	public bool IsOpenedOrOpening() {
		return state == MenuState.OPENED || state == MenuState.OPENING;
	}

	public bool IsMouseOver() {
		return mouseOver;
	}

	public void Open() {
		if(!IsOpenedOrOpening()) {
			state = MenuState.OPENING;
		}
	}

	public void Close() {
		if(IsOpenedOrOpening()) {
			state = MenuState.CLOSING;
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
