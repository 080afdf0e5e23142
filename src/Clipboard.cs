/*
 * Fills the clipboard's text meshes, matched by name, with the spec of the linked computer, so the
 * player can see what to build.
 */
using UnityEngine;

public class Clipboard : MonoBehaviour {

	public GameObject associatedComputer;

	// Use this for initialization
	void Start () {
		Computer computer = associatedComputer.GetComponentInChildren<Computer>();
		TextMesh[] texts = gameObject.GetComponentsInChildren<TextMesh>();
		foreach(TextMesh text in texts) {
			switch(text.name) {
				case "txtCPU":
					text.text = "iCore " + computer.expectedCPU + " w/ HeatSink";
					break;
				case "txtRAM":
					// Integer division by 1024, so 8192 shows as 8 and 6000 as 5.
					text.text = (computer.expectedRam / 1024) + " GB DDR 3";
					break;
				case "txtVideo":
					text.text = "CellTex XT" + computer.expectedVideo;
					break;
				case "txtSerial":
					text.text = computer.serialNumber;
					break;
				case "txtPSU":
					text.text = "450 Watt PSU";
					break;
			}
		}
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
