using UnityEngine;

public class Conveyor : MonoBehaviour {

	private Light flashingLight;
	private State state;
	//Distance the conveyor should move before stopping
	public float moveAmt;
	//Speed the conveyor moves in world units
	public float moveSpeed;
	//Tracks the amount the converyer moves.  This needs to be reset at the beginning of moving.
	private float amountMovedPerMotion;
	private Timer timer;
	public bool flashingLightEnabled;
	private AudioSource audioSource;

	// Use this for initialization
	void Start () {
		if (flashingLightEnabled) {
			flashingLight = GetComponentInChildren<Light>();
		}
		state = State.starting;
		timer = FindObjectOfType<Timer>();
	}

	void Awake()
	{
		// Runs in Awake and depends on AudioController having set its instance already; otherwise
		// Instance is null.
		foreach (AudioSource source in AudioController.Instance.GetComponentsInChildren<AudioSource>()) {
			if (source.name == "Conveyor")
				audioSource = source;
		}
	}

	void Update(){
		// The belt freezes in whatever state it is in while the timer is not running.
		if (timer.IsRunning ()) {
						// starting resets the distance and starts the looping sound, then falls
						// through to moving on the next frame.
						switch (state) {
						case State.stopped:
							break;
						case State.starting:
								amountMovedPerMotion = 0.0f;
								if (flashingLightEnabled) {
										audioSource.volume = 1.0f;
										flashingLight.enabled = true;
										audioSource.loop = true;
										audioSource.Play ();
								}
								state = State.moving;
								break;
						case State.moving:
								if (flashingLightEnabled) {
										flashingLight.transform.Rotate (new Vector3 (0.0f, 15.0f, 0.0f));
								}
								// The move is per frame, not scaled by deltaTime, so belt speed
								// depends on frame rate.
								amountMovedPerMotion += moveSpeed;
								this.gameObject.transform.Translate (-1 * moveSpeed, 0, 0);
								break;
						case State.stopping:
								if (flashingLightEnabled) {
										// The sound fades by 0.1 each frame, about ten frames,
										// before the state becomes stopped; Ready and Forward wait
										// for that.
										if (audioSource.volume >= 0.1f) {
												audioSource.volume -= 0.1f;
												audioSource.loop = false;
										} else {
												state = State.stopped;
										}
										flashingLight.enabled = false;
								} else {
										state = State.stopped;
								}
								break;
						}
				}
	}


	/// <summary>
	/// Determines whether the convayor is ready for another motion
	/// </summary>
	/// <returns><c>true</c> if this instance is ready to move forward; otherwise, <c>false</c>.</returns>
	public bool Ready(){
		if(state == State.stopped){
			return true;
		}
		return false;
	}

	/// <summary>
	/// Starts the convayor moving forward for a fixed distance
	/// </summary>
	public bool Forward(){
		// A new move is accepted only from stopped, so calls while moving or fading return false
		// and are ignored.
		if (state == State.stopped) {
			state = State.starting;
			return true;
		}
		return false;
	}

	/// <summary>
	/// Stop the convayor from moving
	/// </summary>
	public void Stop(){
		state = State.stopping;
	}
	
	/// <summary>
	/// Returns a value indicating whether this instance is moving.
	/// </summary>
	/// <returns><c>true</c> if this instance is moving; otherwise, <c>false</c>.</returns>
	public bool IsMoving(){
		if(state == State.moving){
			return true;
		}
		return false;
	}
}
