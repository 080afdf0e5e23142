/*
 * A tab that slides out when hovered and slides back after the mouse has been away for
 * timeWaitBeforeHide. Clicking it hides its sprite and shows the Manual; StoreButton later calls
 * ReShow to bring it back. Movement is driven by a four-state machine stepped in Update.
 */
using UnityEngine;

public class SlideOutButton : MonoBehaviour {
	
	/// <summary>
	/// A fixed step per frame, not scaled by Time.deltaTime.
	/// </summary>
	float slideSpeed = 0.5f;
	public float timeSinceMouseLeft;
	public float timeWaitBeforeHide;
	public float distanceToSlideIn;
	
	SlideOutState state;
	Vector2 startPos;
	Manual manual;
	bool mouseOver;
	
	// Use this for initialization
	void Start () {
		startPos = transform.position;
		state = SlideOutState.HIDDEN;
		manual = FindObjectOfType<Manual>();
	}
	
	// Update is called once per frame
	void Update () {
		if(!mouseOver) {
			// The away time grows every frame without hover and is reset to 0 by OnMouseExit.
			timeSinceMouseLeft += Time.deltaTime;
		}
		switch(state) {
			case SlideOutState.HIDDEN:
				break;
			case SlideOutState.SLIDING_IN:
				Vector3 currentX = transform.position;
				// Steps along local negative x until the world x reaches startPos.x plus
				// distanceToSlideIn. It then stays visible if hovered, or starts sliding back.
				if(currentX.x >= startPos.x+distanceToSlideIn) {
					if(mouseOver) {
						state = SlideOutState.VISIBLE;
					} else {
						state = SlideOutState.SLIDING_OUT;
					}
				} else {
					transform.Translate(new Vector3(-1*slideSpeed, 0, 0));
				}
				break;
			case SlideOutState.SLIDING_OUT:
				// Retraction waits for the hover delay, then steps back until x is at or below
				// startPos.x.
				if(timeSinceMouseLeft > timeWaitBeforeHide) {
					Vector3 currentPos = transform.position;
					if(currentPos.x > startPos.x) {
						transform.Translate(new Vector3(1*slideSpeed, 0, 0));
					} else {
						state = SlideOutState.HIDDEN;
					}				
				}
				break;
			case SlideOutState.VISIBLE:
				// A check below can override this snap to hidden: if the mouse is away, the state
				// becomes SLIDING_OUT instead.
				if(transform.position.x <= startPos.x) {
					state = SlideOutState.HIDDEN;
					transform.position = startPos;
				}
				if(!mouseOver) {
					state = SlideOutState.SLIDING_OUT;
				}
				break;
		}
		
		// If on sprite and clicking
		if(mouseOver && Input.GetMouseButtonDown(0))
		{
			renderer.enabled = false;
			manual.Show();
		}
	}

	void OnMouseEnter()
	{
		state = SlideOutState.SLIDING_IN;
        // Any hover restarts sliding in, even mid-retraction, and shifts the texture offset to 0.5
        // on x.
        renderer.material.SetTextureOffset("_MainTex", new Vector2(0.5f, 0.0f));
		mouseOver = true;
	}
	
	void OnMouseExit()
	{
		mouseOver = false;
		timeSinceMouseLeft = 0;
        renderer.material.SetTextureOffset("_MainTex", new Vector2(0.0f, 0.0f));
	}
	
	public void ReShow() {
		renderer.enabled = true;
	}
}
