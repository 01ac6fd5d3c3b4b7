// Stand-in for the Unity engine's services and components: PlayerPrefs (in memory), Time, Input,
// Screen, Application, Debug, Camera, Physics2D, Animator, AudioSource, AudioClip, Collider2D,
// WaitForSeconds and AddComponentMenu. No clip plays and nothing is drawn: EngineHost feeds the
// input and the animation events, and learns of Application.Quit and Application.LoadLevel.
using System.Collections.Generic;

namespace UnityEngine
{
	public static class PlayerPrefs
	{
		internal static readonly Dictionary<string, object> values = new Dictionary<string, object> ();
		public static bool HasKey (string key) { return values.ContainsKey (key); }
		public static int GetInt (string key) { object v; return values.TryGetValue (key, out v) && v is int ? (int)v : 0; }
		public static float GetFloat (string key) { object v; return values.TryGetValue (key, out v) && v is float ? (float)v : 0f; }
		public static void SetInt (string key, int value) { values[key] = value; }
		public static void SetFloat (string key, float value) { values[key] = value; }
	}

	public static class Time
	{
		public static float deltaTime { get; internal set; }
		public static float timeScale = 1f;
	}

	public enum KeyCode { Escape }
	public enum TouchPhase { Began }
	public struct Touch
	{
		public TouchPhase phase;
		public Vector2 position;
	}

	// Set by the host for one frame.
	public static class Input
	{
		internal static readonly List<KeyCode> keys = new List<KeyCode> ();
		internal static readonly List<Touch> touchList = new List<Touch> ();
		public static bool GetKeyDown (KeyCode key) { return keys.Contains (key); }
		public static Touch[] touches { get { return touchList.ToArray (); } }
		public static Vector3 mousePosition { get { return Vector3.zero; } }
	}

	public static class Screen
	{
		public static int width { get; internal set; }
		public static int height { get; internal set; }
	}

	public static class Application
	{
		public static void Quit () { EngineHost.quitAsked = true; }
		public static void LoadLevel (string name) { EngineHost.levelAsked = name; EngineHost.loadPending = true; }
	}

	public static class Debug
	{
		public static void Log (object message) { System.Console.WriteLine (message); }
		public static void LogWarning (object message) { System.Console.WriteLine ("warning: " + message); }
	}

	public struct Ray
	{
		public Vector3 origin, direction;
	}
	public struct RaycastHit2D
	{
		public Collider2D collider;
	}
	public static class Physics2D
	{
		// Nothing to hit: its one caller, GamePlay.CastRay, is never called.
		public static RaycastHit2D Raycast (Vector2 origin, Vector2 direction, float distance) { return new RaycastHit2D (); }
	}

	// Orthographic, size 1: the screen's height spans two world units around the camera.
	public class Camera : Behaviour
	{
		public static Camera main {
			get {
				GameObject go = GameObject.FindGameObjectWithTag ("MainCamera");
				return go == null ? null : go.GetComponent<Camera> ();
			}
		}
		public Vector3 ScreenToWorldPoint (Vector3 p)
		{
			float half = Screen.height / 2f;
			Vector3 c = transform.position;
			return new Vector3 (c.x + (p.x - Screen.width / 2f) / half, c.y + (p.y - half) / half, c.z);
		}
		public Ray ScreenPointToRay (Vector3 p)
		{
			Ray ray = new Ray ();
			ray.origin = ScreenToWorldPoint (p);
			ray.direction = new Vector3 (0, 0, 1);
			return ray;
		}
	}

	// No clip plays: the host sends the animation events (Attack, Idle) itself.
	public class Animator : Behaviour
	{
		public float speed = 1f;
		public string lastTrigger;
		public void SetTrigger (string name) { lastTrigger = name; }
	}

	public class AudioClip : Object
	{
		public AudioClip (string name) { this.name = name; }
	}

	public class AudioSource : Behaviour
	{
		public bool mute;
		public AudioClip lastPlayed;
		public void PlayOneShot (AudioClip clip) { lastPlayed = clip; }
	}

	public class Collider2D : Behaviour
	{
	}

	public class WaitForSeconds
	{
		internal readonly float seconds;
		public WaitForSeconds (float seconds) { this.seconds = seconds; }
	}

	public class AddComponentMenu : System.Attribute
	{
		public AddComponentMenu (string menuName) { }
	}
}
