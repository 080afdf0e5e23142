using UnityEngine;

public class AudioController : MonoBehaviour {

	bool muted = false;
	AudioSource[] sources;
	static AudioController instance;
	
	// Use this for initialization
	void Start () 
	{
		sources = GetComponentsInChildren<AudioSource>();
		DontDestroyOnLoad(gameObject);
	}
	
	public static AudioController Instance
	{
		get
		{
			return instance;
		}
	}
	
	void Awake(){
		// Runs before Start, so the source list is ready before any other script's Start asks this
		// object for sources.
		sources = GetComponentsInChildren<AudioSource>();

		// Singleton: a second copy, e.g. one placed again in a reloaded scene, destroys itself so
		// only the first survives scene loads.
		if(instance != null && instance != this){
			Destroy(gameObject);
		}
		else{
			instance = this;
			DontDestroyOnLoad(gameObject);
		}
	}

	//New method to stop Music gameobject
	public void StopMusic(){
		foreach(AudioSource music in sources){
			if(music.name == "Music"){
				music.Stop();
				print("Stopping Music");
			}
		}
	}
	
	//New method to start Music gameobject
	public void StartMusic(){
		foreach(AudioSource music in sources){
			if(music.name == "Music"){
				if(music.isPlaying == false){
					music.Play();
					print ("Playing Music");
				}
			}
		}
	}

	//New method to stop Ambience gameobject
	public void StopAmbience(){
		foreach(AudioSource ambience in sources){
			if(ambience.name == "Ambience"){
				ambience.Stop();
				print("Stopping Ambeince");
			}
		}
	}

	//New method to start Ambience gameobject
	public void StartAmbience(){
		foreach(AudioSource ambience in sources){
			if(ambience.name == "Ambience"){
				if(ambience.isPlaying == false){
					ambience.Play();
					print("Playing Ambeince");
				}
			}
		}
	}
	//Handy Method to Play ambience at start of level
	public void StartLevel(){
		StopMusic();
		StartAmbience();
	}

	//Handy Method to Play music at start of menu
	public void StartMenu(){
		StopAmbience();
		StartMusic();
	}

	/// <summary>
	/// Reports the flag set by Mute and UnMute, not the mute state of each source.
	/// </summary>
	public bool IsMuted(){
		if(muted){
			return true;
		}
		return false;
	}

	public void Mute(){
		muted = true;
		// Mute applies only to sources found at Awake or Start; sources added as children later
		// are not muted.
		foreach(AudioSource s in sources){
			s.mute = muted;
		}
	}

	public void UnMute(){
		muted = false;
		foreach(AudioSource s in sources){
			s.mute = muted;
		}
	}

	/// <summary>
	/// The shared flag decides the direction, so every source ends up in the same state even if one
	/// was changed elsewhere.
	/// </summary>
	public void ToggleMute(){
		if(muted){
			UnMute();
		}
		else{
			Mute();
		}
	}
}
