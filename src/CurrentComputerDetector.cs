using UnityEngine;

public class CurrentComputerDetector : MonoBehaviour {
    public Computer currentComputer;
    public PlayerHand player;
    public MessageManager msgMgr;

    // Use this for initialization
    void Start()
    {
        player = FindObjectOfType<PlayerHand>();
        msgMgr = FindObjectOfType<MessageManager>();
    }

    void OnCollisionEnter(Collision collision)
    {
        if (collision.gameObject.GetComponent<Computer>() != null)
        {
            currentComputer = collision.gameObject.GetComponent<Computer>();

            // The message is shown once: emptying its text keeps a later collision with the same
            // computer from showing it again, while the computer keeps it as the template of its
            // error message.
            if (currentComputer.messageToDisplay != null && currentComputer.messageToDisplay.message != string.Empty)
            {
                msgMgr.ShowMesageNow(currentComputer.messageToDisplay);
                currentComputer.messageToDisplay.message = string.Empty;
            }
        }
    }

	public void ScoreComputer(){
        // Needs a computer to have touched the detector first; currentComputer stays set to the
        // last one that did.
        bool bRight = currentComputer.AssembledCorrectly();
        player.CompleteComputer(bRight);
	}
}
