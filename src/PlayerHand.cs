/*
 * Tracks the part the player carries, moving it with the mouse each frame and rotating it on
 * Fire2, and scores each finished computer. Slots and the trash call PickupPart, DropPart and
 * PickupAllowed, which share the partInHand flag.
 */
using UnityEngine;

public class PlayerHand : MonoBehaviour {
	private Texture2D defaultCursor=null;
	public GameObject currentPartInHand;
	public PCPart currentPCPartInHand;
	public Message[] negativeResponses;
	public Message[] positiveResponses;
	
	
	private MessageManager msgMgr;
	
	private bool partInHand = false;
	public Vector2 mousePos;
	public int daysMistakes;
	public float currentAngle;
	
	private TextMesh status;
	public int totalComputersCompleted;
	
	// Use this for initialization
	void Start () {
		currentAngle = 0;
		partInHand = false;
		status = (TextMesh)GetComponentInChildren(typeof(TextMesh));
		daysMistakes=0;
		totalComputersCompleted=0;
		msgMgr = FindObjectOfType(typeof(MessageManager)) as MessageManager;
	}
	
	// Update is called once per frame
	void Update () {
		if(partInHand) {
			mousePos=Camera.main.ScreenToWorldPoint(Input.mousePosition);
			currentPCPartInHand.SetPositionRelativeToMouse(mousePos);
			if( Input.GetButtonUp("Fire2")){
				currentPCPartInHand.Rotate();
				print("Rotate");
			}
		}
		if( Input.GetButtonUp("Fire3")){
				print("fire3");
		}
		
	
	}
	
	/// <summary>
	/// A part not active in the scene is cloned at the mouse with the slot's angle, and the clone
	/// becomes the held part.
	/// </summary>
	public void PickupPart(GameObject part, int angle) {
		this.currentPartInHand=part;
		this.currentPCPartInHand = currentPartInHand.GetComponent<PCPart>();
		part.renderer.enabled=true;
		partInHand=true;
		part.collider.enabled = false;
		if(!currentPartInHand.activeInHierarchy) {
			currentPartInHand = (GameObject)Instantiate(currentPartInHand, mousePos, Quaternion.identity);
			currentPCPartInHand = currentPartInHand.GetComponent<PCPart>();
			currentPCPartInHand.SetRotation(angle);
			print("part not active in scene");
		}
		
		
		
	}
	
	/// <summary>
	/// Only clears the references; hiding or placing the object is left to the caller.
	/// </summary>
	public void DropPart() {
		currentPCPartInHand = null;
		currentPartInHand = null;
		
		partInHand=false;
	
	}
	
	public bool PickupAllowed() {
		return !partInHand;
	}
	
	public void CompleteComputer(bool isCorrect) {
		if(isCorrect) {
			// Range(0, 5) gives 0 to 4, so a correct computer shows praise in two cases of five.
			if(Random.Range(0,5) <=1) {
				int msg = Random.Range(0, positiveResponses.Length);
				msgMgr.ShowMesageNow((Message)Instantiate(positiveResponses[msg]));
			}
		} else {
			// A wrong computer always counts a mistake and shows a randomly picked negative
			// message.
			daysMistakes++;
			int msg = Random.Range(0, negativeResponses.Length);
			msgMgr.ShowMesageNow((Message)Instantiate(negativeResponses[msg]));
		}
		totalComputersCompleted++;
		if(status!=null) {
			status.text = "Incorrect Computers: " + (daysMistakes);	
		}
		
	}
	
	public int GetCompletedComputers() {
		return totalComputersCompleted;
	}
	
	public int GetComputersWithErrors() {
		return daysMistakes;
	}
}
