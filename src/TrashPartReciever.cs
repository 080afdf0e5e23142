/*
 * Takes the held part when the mouse is released over the trash. The part is hidden and kept in a
 * list, and parts that were not broken are counted.
 */
using UnityEngine;
using System.Collections.Generic;


public class TrashPartReciever : MonoBehaviour {
	private List<GameObject> discardedParts;
	private bool mouseOver;
	private PlayerHand player;
	private int countGoodPartsDiscarded;
	
	// Use this for initialization
	void Start () {
		mouseOver=false;
		player = FindObjectOfType(typeof(PlayerHand)) as PlayerHand;
		countGoodPartsDiscarded=0;
		discardedParts = new List<GameObject>(0);
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	
	void OnMouseUp() {
		if(mouseOver && player.currentPartInHand != null) {
			if(!player.currentPartInHand.GetComponent<PCPart>().isBroken) {
				countGoodPartsDiscarded++;
			}
			// Discarded objects are hidden and kept, not destroyed.
			discardedParts.Add(player.currentPartInHand);
			player.currentPartInHand.renderer.enabled=false;
			player.DropPart();
		}
	}
	
	public int getGoodPartsDiscarded() {
		return countGoodPartsDiscarded; 
	}
	
	void OnMouseEnter() {
		mouseOver=true;
	}
	
	void OnMouseExit() {
		mouseOver=false;
	}
	
}
