// The start: plays the engine's part. It loads the menu, then turns each typed line into a host
// event (see README) and prints the scene's state after it.
using System;
using System.Globalization;
using UnityEngine;

static class Program
{
	/// <summary>
	/// Screen size handed to EngineHost.SetScreen only when a "load" line rebuilds a scene, so a
	/// "screen" line takes effect at the next load; the first menu load in Main passes none.
	/// </summary>
	static int width = 800, height = 480;

	static void Main ()
	{
		Scenes.Load ("menu");
		Console.WriteLine (State ());
		// Reads until end of input; a line of only spaces splits to nothing and is skipped without
		// printing anything.
		for (string line; (line = Console.ReadLine ()) != null;) {
			string[] w = line.Split (' ', StringSplitOptions.RemoveEmptyEntries);
			if (w.Length == 0) continue;
			string error;
			// Only a FormatException, from int.Parse or float.Parse on a bad number, becomes a
			// message; any other exception ends the program.
			try {
				error = Run (w);
			} catch (FormatException) {
				error = "not a number in: " + line;
			}
			// Checked before printing, so a line that leads to a quit prints "quit" in place of
			// the state and stops reading.
			if (EngineHost.quitAsked) {
				Console.WriteLine ("quit");
				return;
			}
			// Run returns null on success, which prints the full state; otherwise only the message
			// is printed.
			Console.WriteLine (error ?? State ());
		}
	}

	static string Run (string[] w)
	{
		// The key joins the verb and the argument count, e.g. "touch 100 40" gives "touch 2", so a
		// line with the wrong number of words falls through to "unknown line".
		string cmd = w[0] + " " + (w.Length - 1);
		// Scenes.Load builds the inventory for any name other than menu or game, so the three
		// accepted names are checked here.
		if (cmd == "load 1" && (w[1] == "menu" || w[1] == "game" || w[1] == "inventory")) {
			EngineHost.SetScreen (width, height);
			Scenes.Load (w[1]);
			// The load's own first frame may already have asked for a level, which must empty the
			// scene before the state is printed.
			Levels ();
		} else if (cmd == "screen 2") {
			width = int.Parse (w[1]);
			height = int.Parse (w[2]);
		} else if (cmd == "pref 2") {
			PlayerPrefs.SetInt (w[1], int.Parse (w[2]));
		} else if (cmd == "wait 1") {
			// Seconds become frames at 30 per second, e.g. "wait 1.5" steps 45 frames and "wait
			// 0.01" rounds to none.
			Frames ((int)Math.Round (Number (w[1]) * 30));
		} else if (cmd == "key 1" && w[1] == "escape") {
			EngineHost.KeyDown (KeyCode.Escape);
			Frames (1);
		} else if (cmd == "touch 2") {
			EngineHost.TouchBegan (new Vector2 (Number (w[1]), Number (w[2])));
			Frames (1);
		} else if (cmd == "click 1" || cmd == "anim 2" || cmd == "hit 2") {
			// Only "hit" names a second object; for "click" and "anim" both variables point at the
			// same one, so the null check below serves all three verbs.
			GameObject a = Scenes.Find (w[1]), b = w[0] == "hit" ? Scenes.Find (w[2]) : a;
			if (a == null || b == null) return "no active object: " + (a == null ? w[1] : w[2]);
			if (w[0] == "click") a.SendMessage ("OnClick");
			else if (w[0] == "anim") a.SendMessage (w[2]);
			else {
				// Each side gets the other's collider, so both objects' trigger handlers see the
				// contact.
				a.SendMessage ("OnTriggerEnter2D", b.GetComponent<Collider2D> ());
				b.SendMessage ("OnTriggerEnter2D", a.GetComponent<Collider2D> ());
			}
			Frames (1);
		} else {
			return "unknown line: " + string.Join (" ", w);
		}
		return null;
	}

	/// <summary>
	/// Parsed with the invariant culture so "0.5" reads the same under any machine locale.
	/// </summary>
	static float Number (string s) { return float.Parse (s, CultureInfo.InvariantCulture); }

	// Frames of 1/30 s; a level the code asks for empties the scene, and a quit ends them.
	static void Frames (int count)
	{
		// Stops early once a quit is asked, even in the middle of a long wait.
		for (int i = 0; i < count && !EngineHost.quitAsked; i++) {
			EngineHost.Step (1f / 30);
			Levels ();
		}
	}

	static void Levels ()
	{
		// A level request is printed once and cleared; setting Scenes.current to null makes State
		// report "scene: empty" until the next load.
		if (EngineHost.levelAsked == null) return;
		Console.WriteLine ("level: " + EngineHost.levelAsked);
		EngineHost.levelAsked = null;
		Scenes.current = null;
	}

	static string State ()
	{
		if (Scenes.current == "menu") return MenuState ();
		if (Scenes.current == "game") return GameState ();
		if (Scenes.current == "inventory") return InventoryState ();
		return "scene: empty";
	}

	static string MenuState ()
	{
		// Named also finds inactive objects, so a hidden button can still be reported.
		GameObject music = Scenes.Named ("btnMusic"), sound = Scenes.Named ("btnSound");
		return string.Format (CultureInfo.InvariantCulture,
			"menu: buttons {0}, music toggle {1} pref {2}, sound toggle {3} pref {4}, muted {5}, scale {6:F2}x{7:F2}, logo {8}, deco1 {9}, deco2 {10}, start scale {11}",
			Scenes.Named ("btnStart").activeSelf ? "shown" : "hidden",
			OnOff (music.GetComponent<UIToggle> ().value), PlayerPrefs.GetInt ("music"),
			OnOff (sound.GetComponent<UIToggle> ().value), PlayerPrefs.GetInt ("sound"),
			Scenes.Named ("Menu").GetComponent<AudioSource> ().mute ? "yes" : "no",
			PlayerPrefs.GetFloat ("scaleX"), PlayerPrefs.GetFloat ("scaleY"),
			Xy (Scenes.Named ("logo").transform.position), Xy (Scenes.Named ("deco1").transform.position),
			Xy (Scenes.Named ("deco2").transform.position), Xy (Scenes.Named ("btnStart").transform.localScale));
	}

	static string GameState ()
	{
		GameObject hero = GameObject.FindGameObjectWithTag ("hero");
		// Arguments 17 to 19 follow timeScale in the list but are placed earlier in the text, so
		// an added field must keep its index and its argument in step.
		return string.Format (CultureInfo.InvariantCulture,
			"game: time {0}{1}, coin {2}, {3}, hero x {4:F2} facing {5} bar {6:F2} trigger {7}, towers {8:F2}/{9:F2}, costs {18}, stars {19}, enemies {10}{17}, heroes {11}, buy {12}, skills {13}, covers {14}, pause {15}, timeScale {16}",
			Text ("lblMin"), Text ("lblSec"), Text ("lblCoin"), Text ("lblLevelHero"),
			hero.transform.position.x, Hero_Controller.moveForward ? "right" : "left",
			Scenes.Named ("health_bar_hero").GetComponent<UISprite> ().fillAmount, hero.GetComponent<Animator> ().lastTrigger,
			Scenes.Named ("tower_hero_bar").GetComponent<UISprite> ().fillAmount, Scenes.Named ("tower_enemy_bar").GetComponent<UISprite> ().fillAmount,
			GamePlay.listOfEnemy.Count, GamePlay.listOfHero.Count,
			Enabled ("btnNv", 4), Enabled ("btnSkill", 3), Shown ("bg_dark", 5, 7),
			GamePlay.pause ? "yes" : "no", Time.timeScale, Bars (),
			Text ("lblNv1") + "/" + Text ("lblNv2") + "/" + Text ("lblNv3") + "/" + Text ("lblNv4"), Stars ());
	}

	// How many of its five stars each soldier shows.
	static string Stars ()
	{
		GamePlay gp = Scenes.Named ("Camera").GetComponent<GamePlay> ();
		string s = "";
		for (int i = 1; i <= 4; i++) {
			int shown = 0;
			for (int j = 1; j <= 5; j++)
				if (((GameObject)typeof (GamePlay).GetField ("star" + i + "_" + j).GetValue (gp)).activeSelf) shown++;
			s += (i > 1 ? "/" : "") + shown;
		}
		return s;
	}

	// The health bars of the enemies and the boss.
	static string Bars ()
	{
		string s = "";
		// The enemy tower is skipped; each other enemy adds " tag:fill".
		foreach (GameObject e in GamePlay.listOfEnemy)
			if (e.tag != "tower_enemy") s += string.Format (CultureInfo.InvariantCulture, " {0}:{1:F2}", e.tag, e.GetComponentInChildren<UISprite> ().fillAmount);
		// The first entry's leading space is dropped, e.g. " enemy1:0.80 boss:1.00" becomes "
		// (enemy1:0.80 boss:1.00)", which follows the enemy count.
		return s == "" ? "" : " (" + s.Substring (1) + ")";
	}

	static string InventoryState ()
	{
		InvEquipment equipment = Scenes.Named ("Character").GetComponent<InvEquipment> ();
		string s = "inventory:";
		foreach (InvBaseItem.Slot slot in new InvBaseItem.Slot[] { InvBaseItem.Slot.Weapon, InvBaseItem.Slot.Shield, InvBaseItem.Slot.Body }) {
			Transform point = Scenes.Named ("point" + slot).transform;
			// The attachment point's first child, if any, names the model the equipped item put
			// there.
			s += " " + slot + " " + Item (equipment.GetItem (slot)) + " model " + (point.childCount > 0 ? point.GetChild (0).gameObject.name : "none") + ",";
		}
		UIItemStorage storage = Scenes.Named ("Storage").GetComponent<UIItemStorage> ();
		s += " storage";
		// Four slots, matching the maxItemCount that Scenes gives the storage.
		for (int i = 0; i < 4; i++) s += " " + Item (storage.GetItem (i));
		return s + ", held " + Item (UIItemSlot.heldItem);
	}

	static string Item (InvGameItem item)
	{
		return item == null ? "-" : item.baseItem.name + "(" + item.quality + " " + item.itemLevel + ")";
	}

	static string OnOff (bool on) { return on ? "on" : "off"; }
	static string Xy (Vector3 v) { return string.Format (CultureInfo.InvariantCulture, "({0:F2}, {1:F2})", v.x, v.y); }
	static string Text (string name) { return Scenes.Named (name).GetComponent<UILabel> ().text; }

	static string Enabled (string prefix, int count)
	{
		string s = "";
		// One character per button: its number when enabled, "-" otherwise, e.g. buttons 1 and 3
		// enabled give "1-3-".
		for (int i = 1; i <= count; i++) s += Scenes.Named (prefix + i).GetComponent<UIButton> ().enabled ? i.ToString () : "-";
		return s;
	}

	static string Shown (string prefix, int first, int last)
	{
		string s = "";
		// Same pattern for shown objects, e.g. Shown ("bg_dark", 5, 7) gives "5--" when only
		// bg_dark5 is active.
		for (int i = first; i <= last; i++) s += Scenes.Named (prefix + i).activeSelf ? i.ToString () : "-";
		return s;
	}
}
