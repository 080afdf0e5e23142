/*
 * Queues timed messages and stacks them on screen. Each frame, messages whose display time has
 * been reached move from the messages list to the display queue, one per frame. Displayed messages
 * are laid out top to bottom and age only while the game Timer runs. Only the oldest message is
 * checked for expiry.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class MessageManager : MonoBehaviour {
	public List<Message> messages;
	public Queue<Message> messagesOnDisplay;
	public Vector2 originOfManager;
	public Vector2 nextStartPosition;
	Timer gameTime;
	
	// Use this for initialization
	void Start () {
		messagesOnDisplay = new Queue<Message>();
		nextStartPosition = transform.position;
		gameTime = FindObjectOfType<Timer>();
	}
	
	// Update is called once per frame
	void Update () {
		if(messagesOnDisplay.Count > 0)
		{
			Vector2 message_startPos = transform.position;
			// Layout starts at the top edge of this object's collider, minus the height of the
			// oldest message.
			message_startPos.y += collider.bounds.size.y/2;
			Message msg = messagesOnDisplay.Peek();
			message_startPos.y -= msg.collider.bounds.size.y;
			foreach(Message msg_toReposition in messagesOnDisplay)
			{
				if(gameTime.IsRunning())
				{
					msg_toReposition.transform.position = message_startPos;
					// Each message is placed at the running position, nudged by its own height
					// along its local y axis, and the cursor then drops by that height. Equal
					// heights h give slots h apart.
					msg_toReposition.transform.Translate(new Vector2(0,
						msg_toReposition.collider.bounds.size.y));
					message_startPos.y -= msg_toReposition.collider.bounds.size.y;
					msg_toReposition.timeToLive -= Time.deltaTime;
				}
			}
			nextStartPosition = message_startPos;

			msg = messagesOnDisplay.Peek();
			// Only the head of the queue expires, so at most one message is removed per frame, in
			// arrival order.
			if(msg.timeToLive <= 0) {
				msg.SelfDestruct ();
				Destroy(msg);
				messagesOnDisplay.Dequeue();
			}
		}
		// Only messages[0] is checked, so the list must be ordered by display time.
		if(messages.Count > 0 && gameTime.GetTime() >= messages[0].GetDisplayTime())
		{
			Message msg;
			// An object not active in the hierarchy is cloned at a fixed off-screen point and
			// rotated; an active scene object is shown as it is.
			if(!messages[0].gameObject.activeInHierarchy) {
				msg = (Message)Instantiate(messages[0], new Vector3(-100, -5, -5), Quaternion.identity);
				msg.transform.Rotate(new Vector3(90, 180, 0));		
			} else {
				msg = messages[0];
			}
			messagesOnDisplay.Enqueue(msg);
			messages.RemoveAt(0);
		}
	}

	/// <summary>
	/// Queues a message immediately, bypassing its display time.
	/// </summary>
	public void ShowMesageNow(Message msg) 
	{
		Message newMsg = msg;
		if(!msg.gameObject.activeInHierarchy) {
			newMsg = (Message)Instantiate(msg, new Vector3(-100, -5, -5), Quaternion.identity);
			newMsg.transform.Rotate(new Vector3(90, 180, 0));		
		}
		messagesOnDisplay.Enqueue(newMsg);
	}
}
