/*
 * A clickable sprite button that menus slot by buttonIndex. Hover and click shift the texture's
 * vertical offset and play a shared click sound. When disabled it turns gray, ignores clicks, and
 * reports no mouse-over.
 */
using UnityEngine;

public class SpriteButton : MonoBehaviour {

	bool mouseOver;
	public int buttonIndex;
	/// <summary>
	/// Set to true to skip the texture offset changes and the click sound.
	/// </summary>
	public bool disableSprite; // don't use sprite, otherwise use animated one
	public bool disabled;
	AudioSource audioSource;

	// Use this for initialization
	void Start () {
		mouseOver = false;
		if(disabled) Disable();
		// Uses the audio source named SpriteButtonClick under the AudioController; if several
		// match, the last one wins. Activate relies on one being found.
		foreach(AudioSource s in AudioController.Instance.GetComponentsInChildren<AudioSource>()) {
			if(s.name == "SpriteButtonClick") {
				this.audioSource = s;
			}
		}
	}
	
	// Update is called once per frame
	void Update () {
		if(mouseOver && Input.GetMouseButtonDown(0) && !disabled)
		{
			Activate ();
		}
	}
	
	public void Disable() {
		print ("this disabled");
		disabled = true;
		renderer.material.color = Color.gray;
	}
	
	public void Enable() {
		disabled = false;
		renderer.material.color = Color.white;
	}
	
	public void Activate() {
		if(!disableSprite && !disabled) // if sprite enabled
        {
			// A click sets the vertical offset to 0, hover sets it to 0.334, and leaving sets it
			// to 0.667.
			renderer.material.SetTextureOffset("_MainTex", new Vector2(0.0f, 0.0f));
			audioSource.Play();
        }
	}
	
	void OnMouseEnter()
	{
		mouseOver = true;
        if (!disableSprite && !disabled) // if sprite enabled
        {
            renderer.material.SetTextureOffset("_MainTex", new Vector2(0.0f, 0.334f));
        }
	}
	
	void OnMouseExit()
	{
		mouseOver = false;
        if (!disableSprite && !disabled) // if sprite enabled
        {
            renderer.material.SetTextureOffset("_MainTex", new Vector2(0.0f, 0.667f));
        }
	}

	public bool IsMouseOver() 
	{
		// Menus test this to handle clicks, so a disabled button can never trigger them.
		if(!disabled && mouseOver)
		{
			return true;	
		}
		return false;		
	}
	
}
