using UnityEngine;

/// <summary>
/// Machine status light: gray off, amber, or green.
/// </summary>
public class TriStateLight : MonoBehaviour {
	
	// Use this for initialization
	void Start () {
		setLightOff();
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	
	public void setLightGreen() {
		renderer.material.color = Color.green;
	}
	
	
	public void setLightAmber() {
		// Amber is RGB (255, 185, 0) brought into Unity's 0 to 1 range.
		Color amber = new Color();
		amber.r = 255f/255f;
		amber.g = 185f/255f;
		amber.b = (float)0;
		
		renderer.material.color = amber;
	}
	
	
	public void setLightOff() {
		renderer.material.color = Color.gray;
	}
	
}
