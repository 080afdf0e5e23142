/*
 * Runs one slot of the computer that the player's held part can be dropped into or lifted out of,
 * working with the scene's PlayerHand. Releasing over the slot installs the held part if its type
 * matches and its rotation equals the slot's angle. The installed part is then hidden and shown
 * through the slot's texture offset instead. Releasing with an empty hand gives the installed part
 * back to the hand. The slot keeps its own installed and broken flags for other code to read.
 */
using UnityEngine;

public class PartInterface : MonoBehaviour {
	public PCPartTypes type;
	public GameObject installedGOPart;
	public bool installedPartIsBroken;
	public int installableAngle;
	
	private PlayerHand player;
	
	
	private bool partInstalled;
	private bool mouseOver;
	
	// Use this for initialization
	void Start () {
		player = FindObjectOfType(typeof(PlayerHand)) as PlayerHand;
		// A part assigned beforehand counts as installed from the start, with its broken flag
		// copied.
		if(installedGOPart != null) {
			SetTextureOffset();
			partInstalled = true;
			installedPartIsBroken = installedGOPart.GetComponent<PCPart>().isBroken;
		}
	}
	
	// Update is called once per frame
	void Update () {
		
	}
	
	void OnMouseEnter() {
		mouseOver = true;
	
	}
	
	void OnMouseExit() {
		mouseOver = false;
	
	}
	
	void OnMouseUp() {
		if(!player.PickupAllowed()){
			// A CPU slot accepts a part even when one is already installed.
			if(!partInstalled || type == PCPartTypes.CPU) {
				PCPart partInHand = player.currentPartInHand.GetComponent<PCPart>();
				// Mouse-up reaches this slot after a press that began here, so mouseOver also
				// requires the release to happen over the slot.
				if(partInHand.GetRotationDegrees() == installableAngle && mouseOver && player.currentPCPartInHand.type == type) {
					installedGOPart = player.currentPartInHand;
					player.DropPart();
					SetTextureOffset();
					partInstalled = true;
					installedGOPart.renderer.enabled=false;
					installedPartIsBroken = installedGOPart.GetComponent<PCPart>().isBroken;
				}
			}
		} else if(player.PickupAllowed() && partInstalled && mouseOver) {
			player.PickupPart(installedGOPart, installableAngle);
			installedGOPart=null;
			// Offset (0, 0) shows the empty slot.
			renderer.material.SetTextureOffset("_MainTex", new Vector2( 0, 0));
			partInstalled = false;
			installedPartIsBroken = false;
		}
	}
	
	public bool IsPartInstalled() {
		return partInstalled;
	
	}
	/// <summary>
	/// Returns whether this is the heat sink slot; only then is its collider switched on or off.
	/// </summary>
	public bool EnableIfHeatSinkInterface() {
		if(type == PCPartTypes.HEAT_SINK) {
			collider.enabled=true;
			return true;
		}else {
			return false;
		}
	
	}
	
	public bool DisableIfHeatSinkInterface() {
		if(type == PCPartTypes.HEAT_SINK) {
			collider.enabled=false;
			return true;
		}else{
			return false;	
		}
	}
	
	/// <summary>
	/// Spinning and unspinning switch between the texture cells at two thirds and one third across.
	/// </summary>
	public void SpinHeatSink() {
		if(type == PCPartTypes.HEAT_SINK && partInstalled) {
			renderer.material.SetTextureOffset("_MainTex", new Vector2(0.66666f, 0.0f));
		}
	}
	
	
	
	
	public void UnspinHeatSink() {
		if(type == PCPartTypes.HEAT_SINK && partInstalled) {
			renderer.material.SetTextureOffset("_MainTex", new Vector2(1.0f/3.0f, 0));
		}
	}
	
	/// <summary>
	/// Chooses the sprite-sheet cell by part type and size. For example, a size-650 graphics part
	/// gets (0.5, 0.25). A graphics or CPU size not listed leaves the current offset unchanged.
	/// </summary>
	private void SetTextureOffset() {
		PCPart infoPart = installedGOPart.GetComponent<PCPart>();
		if(infoPart.type == PCPartTypes.GRAPHICS) {
			switch(infoPart.size){
			case 850:
				renderer.material.SetTextureOffset("_MainTex", new Vector2( 1.0f/2.0f, 0f));
				break;
			case 650:
				renderer.material.SetTextureOffset("_MainTex", new Vector2( 1.0f/2.0f, 1.0f/4.0f));
				break;
			case 450:
				renderer.material.SetTextureOffset("_MainTex", new Vector2( 1.0f/2.0f, 1.0f/2.0f));
				break;
			case 350:
				renderer.material.SetTextureOffset("_MainTex", new Vector2( 1.0f/2.0f, 3.0f/4.0f));
				break;
			}
		} else if(infoPart.type == PCPartTypes.CPU) {
			switch(infoPart.size) {
			case 2:
				renderer.material.SetTextureOffset("_MainTex", new Vector2( 1.0f/4.0f, 0f));
				break;
			case 4:
				renderer.material.SetTextureOffset("_MainTex", new Vector2( 1.0f/2.0f, 0f));
				break;
			case 6:
				renderer.material.SetTextureOffset("_MainTex", new Vector2( 0.75f, 0f));
				break;
			}
		} else if(infoPart.type == PCPartTypes.HEAT_SINK) {
			renderer.material.SetTextureOffset("_MainTex", new Vector2( 0.33333f, 0f));
		}else {
			renderer.material.SetTextureOffset("_MainTex", new Vector2( 1.0f/2.0f, 0));
		}
	}
}
