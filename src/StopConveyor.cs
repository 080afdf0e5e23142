using UnityEngine;

public class StopConveyor : MonoBehaviour {
	private Conveyor conveyor;
	
	// Use this for initialization
	void Start () {
		conveyor = FindObjectOfType(typeof(Conveyor)) as Conveyor;
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	
	/// <summary>
	/// Only a Computer stops the line; its rigidbody is removed so it stays where it hit.
	/// </summary>
	void OnCollisionEnter(Collision collision) {
		if(collision.gameObject.GetComponent<Computer>() != null) {
			Destroy(collision.rigidbody);
			conveyor.Stop();
		}
	}
}
