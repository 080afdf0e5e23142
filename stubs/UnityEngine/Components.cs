// Stand-in for the engine's built-in components, written from the calls that the game's scripts make.
using System.Collections.Generic;

namespace UnityEngine
{
	public class Material
	{
		public Color color = Color.white;
		readonly Dictionary<string, Vector2> offsets = new Dictionary<string, Vector2>();

		public void SetTextureOffset(string propertyName, Vector2 offset) { offsets[propertyName] = offset; }
		public Vector2 GetTextureOffset(string propertyName)
		{
			Vector2 offset;
			offsets.TryGetValue(propertyName, out offset);
			return offset;
		}

		internal Material Copy()
		{
			Material copy = new Material { color = color };
			foreach (var pair in offsets) copy.offsets[pair.Key] = pair.Value;
			return copy;
		}
	}

	public class Renderer : Component
	{
		public bool enabled = true;
		public Material material = new Material();
	}

	// The level sets the size; the bounds are centred on the object and turn with it.
	public class Collider : Component
	{
		public bool enabled = true;
		public Vector3 size = new Vector3(1, 1, 1);

		public Bounds bounds
		{
			get
			{
				Quaternion q = transform.rotation;
				Vector3 ax = q * new Vector3(size.x, 0, 0), ay = q * new Vector3(0, size.y, 0), az = q * new Vector3(0, 0, size.z);
				return new Bounds(transform.position, new Vector3(Abs(ax.x) + Abs(ay.x) + Abs(az.x),
					Abs(ax.y) + Abs(ay.y) + Abs(az.y), Abs(ax.z) + Abs(ay.z) + Abs(az.z)));
			}
		}

		static float Abs(float f) { return System.Math.Abs(f); }
	}

	public class Rigidbody : Component { }

	public class Collision
	{
		public GameObject gameObject;
		public Rigidbody rigidbody;
	}

	public class Light : Behaviour { }

	public class AudioSource : Behaviour
	{
		public float volume = 1;
		public bool loop, mute;
		public bool isPlaying { get; private set; }
		public void Play() { isPlaying = true; }
		public void Stop() { isPlaying = false; }
	}

	public class TextMesh : Component
	{
		public string text = string.Empty;
	}

	public class Texture2D : Object { }

	public class WaitForSeconds
	{
		public WaitForSeconds(float seconds) { }
	}

	public enum KeyCode { None, Escape }

	public class Camera
	{
		public static Camera main = new Camera();

		// Screen and world units are the same here.
		public Vector3 ScreenToWorldPoint(Vector3 position) { return position; }
	}

	public static class Time
	{
		public const float fixedFrameTime = 0.05f;
		public static float deltaTime { get { return fixedFrameTime; } }
		public static float time { get; internal set; }
	}

	public static class Random
	{
		static readonly System.Random random = new System.Random();
		public static int Range(int min, int max) { return random.Next(min, max); }
	}

	public static class Application
	{
		public static string loadedLevelName { get; internal set; }
		public static void LoadLevel(string name) { Engine.pendingLevel = name; }
		public static void Quit() { Engine.quit = true; }
	}

	// Mouse and keys: the setters stand for the player's hand; a press or a release holds for one frame.
	public static class Input
	{
		public static Vector3 mousePosition;
		static readonly bool[] down = new bool[3], up = new bool[3];
		static readonly HashSet<KeyCode> keys = new HashSet<KeyCode>();

		public static bool GetMouseButtonDown(int button) { return down[button]; }
		internal static bool GetMouseButtonUp(int button) { return up[button]; }
		public static bool GetButtonUp(string buttonName) { return buttonName == "Fire2" ? up[1] : buttonName == "Fire3" && up[2]; }
		public static bool GetKeyDown(KeyCode key) { return keys.Contains(key); }

		public static void PressMouseButton(int button) { down[button] = true; }
		public static void ReleaseMouseButton(int button) { up[button] = true; }
		public static void PressKey(KeyCode key) { keys.Add(key); }

		internal static void EndFrame()
		{
			System.Array.Clear(down, 0, 3);
			System.Array.Clear(up, 0, 3);
			keys.Clear();
		}
	}
}
