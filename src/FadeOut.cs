using UnityEngine;

public class FadeOut : MonoBehaviour {
	public ScrollUp scrollable;
	public float fadeRate = 0.1f;
	// Use this for initialization
	void Start () {
		AudioController.Instance.StartMenu();
	}
	
	// Update is called once per frame
	void Update () {
		// Alpha drops by fadeRate each frame, ten frames at 0.1, then the credits start scrolling.
		if(renderer.material.color.a > 0){
			renderer.material.color = new Color(renderer.material.color.r, renderer.material.color.g,renderer.material.color.b,
			                                    renderer.material.color.a-fadeRate);
		}
		else{
			scrollable.Scroll();
		}
	}
}
