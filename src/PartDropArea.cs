/*
 * Clicking this area drops the part the PlayerHand is holding onto it.
 */
using UnityEngine;

public class PartDropArea : MonoBehaviour {

	bool mouseOver;
	PlayerHand player;
	// Use this for initialization
	void Start () {
        player = FindObjectOfType<PlayerHand>();
	}
	
	// Update is called once per frame
	void Update () {
		
	}
	
	void OnMouseDown () {
        GameObject part = player.currentPartInHand;
        if (part != null)
        {
            // Re-enabling the collider lets the dropped part receive clicks again through
            // PCPart.OnMouseDown.
            part.collider.enabled = true;
            // Sets the part's z one unit below the area's z, keeping its x and y.
            part.transform.position = new Vector3(part.transform.position.x, part.transform.position.y, transform.position.z - 1);
            player.DropPart();
        }
	}
}
