using UnityEngine;

public class ScrollUp : MonoBehaviour {
	bool scrolling = false;
	public float finalPosition;
	public float rate = .3f;
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
		if(scrolling == true){
			transform.Translate (new Vector3(0,rate,0));
		}
		// Checked every frame even when not scrolling, so a start position at or above
		// finalPosition loads About at once.
		if(transform.position.y >= finalPosition){
			Application.LoadLevel("About");
		}
	}

	public void Scroll(){
		scrolling = true;
	}
}
