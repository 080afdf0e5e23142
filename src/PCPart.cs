/*
 * A computer part that can be picked up and rotated. Clicking it asks the PlayerHand whether a
 * pickup is allowed and hands over the object along with its current rotation.
 */
using UnityEngine;

public class PCPart : MonoBehaviour {
	public PCPartTypes type;
    public int size;
	public bool isBroken;
	public Vector2 mouseOffset;
	public int rotationDegrees;
	public bool playerHandPickupAllowed;
    
    PlayerHand player;
	
	public PCPart(PCPartTypes t, int s)
	{
        type = t;
        size = s;
	}
	
	public void Rotate()
	{
		print("Rotate part");
		Vector2 mouse = Camera.main.ScreenToWorldPoint(Input.mousePosition);
		// Turns 90 degrees about the z axis around the mouse point. rotationDegrees wraps back to
		// 0 at 360, so 270 plus 90 becomes 0.
		transform.RotateAround(mouse, Vector3.forward, 90);
		rotationDegrees += 90;
		if(rotationDegrees >= 360)
		{
			rotationDegrees -= 360;
		}
	}
	
	public void SetRotation(int degrees)
	{
		print ("ResetRotation");
		Vector2 mouse = Camera.main.ScreenToWorldPoint(Input.mousePosition);
		rotationDegrees = degrees;
		// Resetting to identity before rotating makes the result absolute rather than additive.
		// rotationDegrees is stored as given, without wrapping.
		transform.rotation = Quaternion.identity;
		transform.RotateAround(mouse, Vector3.forward, degrees);
	}
	
	public int GetRotationDegrees()
	{
		return rotationDegrees;
	}
	
	public void SetPositionRelativeToMouse(Vector2 mousePosition)
	{
		// mouseOffset keeps the grab point fixed relative to the cursor while dragging.
		transform.position = mousePosition + mouseOffset;
	}
	
	void OnMouseDown () 
	{
		print ("player clicked on this");
		if(player.PickupAllowed())
		{
			player.PickupPart(this.gameObject, rotationDegrees);
		}
	}
	
	// Use this for initialization
	void Start () 
	{
		player = FindObjectOfType<PlayerHand>();
	}
}
