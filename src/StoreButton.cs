/*
 * Clicking this button hides the Manual and brings the slide-out tab back. Hovering shifts the
 * texture offset to 0.5 on x, and leaving resets it to 0.
 */
using UnityEngine;

public class StoreButton : MonoBehaviour {

	bool mouseOver;
	Manual manual;
	SlideOutButton referenceButton;
	// Use this for initialization
	void Start () {
		mouseOver = false;
		manual = FindObjectOfType<Manual>();
		referenceButton = FindObjectOfType<SlideOutButton>();
	}
	
	// Update is called once per frame
	void Update () {
		if(mouseOver && Input.GetMouseButtonDown(0))
		{
			manual.Hide();
			referenceButton.ReShow();
		}
	}
	
	void OnMouseEnter()
	{
		mouseOver = true;
        renderer.material.SetTextureOffset("_MainTex", new Vector2(0.5f, 0.0f));
	}
	
	void OnMouseExit()
	{
		mouseOver = false;
        renderer.material.SetTextureOffset("_MainTex", new Vector2(0.0f, 0.0f));
	}
}
