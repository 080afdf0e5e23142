/*
 * Keeps a single instance alive across scene loads.
 */
using UnityEngine;

public class MyUnitySingleton : MonoBehaviour {
	public static MyUnitySingleton Instance
	{
		get { return instance; }
	}
	private static MyUnitySingleton instance;
	
	void Awake()
	{
		// The first instance to wake becomes Instance; any later one destroys its own game object.
		if(instance != null && instance != this)
		{
			Destroy(this.gameObject);
			return;
		}
		instance = this;
		DontDestroyOnLoad(this.gameObject);
	}
}
