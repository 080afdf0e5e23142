/*
 * A part source: a click hands the player a new clone of prefabPart. If allowPlacingOnTop is set,
 * parts of matching size can be stacked on it, and later clicks take them back.
 */
using UnityEngine;
using System.Collections.Generic;

public class PartGenerator : MonoBehaviour {
    public GameObject prefabPart;
	public bool allowPlacingOnTop;
	bool mouseOver;
    PlayerHand player;
	List<GameObject> partsOnTop;
	// Use this for initialization
	void Start () {
        player = FindObjectOfType<PlayerHand>();
		partsOnTop = new List<GameObject>();
	}
	
	// Update is called once per frame
	void Update () {
		if (Input.GetMouseButtonDown(0) && mouseOver)
		{
			if(player.PickupAllowed())
			{
				// Stacked parts are taken back oldest first, keeping their stored rotation. A new
				// clone starts at rotation 0.
				if(partsOnTop.Count > 0)
				{
					player.PickupPart(partsOnTop[0], partsOnTop[0].GetComponent<PCPart>().rotationDegrees);
					partsOnTop.RemoveAt(0);
				}
				else
				{
					Vector2 mouse = Camera.main.ScreenToWorldPoint(Input.mousePosition);
					GameObject clone = (GameObject)Instantiate(prefabPart, mouse, Quaternion.identity);
					player.PickupPart(clone, 0);
				}
			} 
			else if(allowPlacingOnTop)
			{
				// A held part is accepted only when its size equals the prefab part's size;
				// otherwise the click does nothing.
				if(player.currentPCPartInHand.size == prefabPart.GetComponent<PCPart>().size)
				{
					partsOnTop.Add(player.currentPartInHand);
					player.DropPart();
				}
			} else if(!allowPlacingOnTop) {
				print ("player already has part in hand");
			}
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
