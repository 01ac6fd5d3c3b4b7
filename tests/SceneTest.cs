using System;
using UnityEngine;
using Xunit;

// The engine stand-in holds one scene at a time.
[assembly: CollectionBehavior (DisableTestParallelization = true)]

// Each test starts from a new process's state and builds its scene through the start program's Scenes.
public abstract class SceneTest
{
	protected SceneTest ()
	{
		EngineHost.Reset ();
		UIItemSlot.heldItem = null;
	}

	protected static void Wait (float seconds)
	{
		for (int i = (int)Math.Round (seconds * 30); i > 0; i--) EngineHost.Step (1f / 30);
	}

	protected static GameObject Named (string name) { return Scenes.Named (name); }
	protected static GameObject Find (string word) { return Scenes.Find (word); }
	protected static void Click (string name) { Scenes.Find (name).SendMessage ("OnClick"); }
	protected static void Anim (string name, string message) { Scenes.Find (name).SendMessage (message); }

	// A contact, as the start program makes it, with the object of that name or tag (made if missing).
	protected static void Hit (GameObject target, string word)
	{
		GameObject other = Scenes.Find (word);
		if (other == null) {
			other = new GameObject (word);
			other.tag = word;
			other.AddComponent<Collider2D> ();
		}
		target.SendMessage ("OnTriggerEnter2D", other.GetComponent<Collider2D> ());
		other.SendMessage ("OnTriggerEnter2D", target.GetComponent<Collider2D> ());
	}

	// The game at a level, with the hero's experience (and so his level) saved.
	protected static void LoadGame (int level, int exp)
	{
		PlayerPrefs.SetInt ("level", level);
		Hero_Controller.exp = exp;
		Hero_Controller.CheckLevel ();
		Scenes.Load ("game");
	}

	protected static GameObject Hero { get { return GameObject.FindGameObjectWithTag ("hero"); } }
	protected static GamePlay Game { get { return Named ("Camera").GetComponent<GamePlay> (); } }
	protected static float Bar (GameObject unit) { return unit.GetComponentInChildren<UISprite> ().fillAmount; }
	protected static bool Shown (string name) { return Named (name).activeSelf; }
	protected static string Text (string name) { return Named (name).GetComponent<UILabel> ().text; }
	protected static bool Enabled (string name) { return Named (name).GetComponent<UIButton> ().enabled; }
}
