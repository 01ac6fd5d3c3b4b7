// The scenes the start builds: what Unity's scene and prefab files held, made in code through the
// engine stand-in. Prefabs are taken out of the scene; fields left unset get a plain object.
using System.Reflection;
using UnityEngine;

public static class Scenes
{
	/// <summary>
	/// Name of the scene last built; Load sets it before building, and Program sets it to null when
	/// a level is asked.
	/// </summary>
	public static string current;

	// Empties the scene, builds the named one and runs its first frame.
	public static void Load (string name)
	{
		EngineHost.Clear ();
		current = name;
		// Any name but menu or game builds the inventory; Program lets only the three names
		// through.
		if (name == "menu") Menu ();
		else if (name == "game") Game ();
		else Inventory ();
		// One frame of 1/30 s is stepped after building, so the first state Program prints already
		// reflects that frame.
		EngineHost.Step (1f / 30);
	}

	// The oldest active object whose name, name less "(Clone)", or tag is the word.
	public static GameObject Find (string word)
	{
		// Matching "(Clone)" lets a typed line reach a spawned copy by its prefab's name, e.g.
		// "enemy1" matches "enemy1(Clone)"; matching the tag reaches units by tag as well.
		foreach (GameObject go in EngineHost.objects)
			if (go.activeInHierarchy && (go.name == word || go.name == word + "(Clone)" || go.tag == word)) return go;
		return null;
	}

	// The oldest object of that name, active or not.
	public static GameObject Named (string name)
	{
		// Returns null when nothing matches; Program's state readers use the result at once, so
		// every name they read must exist in the current scene.
		foreach (GameObject go in EngineHost.objects)
			if (go.name == name) return go;
		return null;
	}

	static void Menu ()
	{
		Make ("panel", "panel", null, 0, 0).AddComponent<UIPanel> ();
		GameObject menu = Make ("Menu", null, null, 0, 0);
		menu.AddComponent<AudioSource> ();
		Menu_Controller mc = menu.AddComponent<Menu_Controller> ();
		mc.bg = Make ("bg", null, menu.transform, 0, 0);
		mc.deco1 = Make ("deco1", null, menu.transform, -1.2f, 0.5f);
		mc.deco2 = Make ("deco2", null, menu.transform, 1.2f, 0.5f);
		mc.logo = Make ("logo", null, menu.transform, 0, 0.6f);
		mc.btnStart = Button ("btnStart", null, menu, "OnClickStart");
		mc.btnMusic = Toggle ("btnMusic", menu, "OnClickMusic");
		mc.btnSound = Toggle ("btnSound", menu, "OnClickSound");
		// Fill runs last, so only the controller fields not set above get placeholders.
		Fill (mc);
	}

	static void Game ()
	{
		// Tagged "bg" because the enemy controllers parent their death and blood effects to the
		// object with that tag.
		GameObject bg = Make ("Bg", "bg", null, 0, 0);
		GameObject bg1 = Make ("Bg1", null, bg.transform, -1, 0), bg2 = Make ("Bg2", null, bg.transform, 1, 0);
		bg1.AddComponent<UISprite> ();
		bg2.AddComponent<UISprite> ();
		// Each tower's tag equals its name; Program's list of health bars skips "tower_enemy".
		Tower<Tower_Hero_Controller> ("tower_hero", -1.5f, bg);
		Tower<Tower_Enemy_Controller> ("tower_enemy", 2.5f, bg);
		// Seven dark overlays, each tagged with its own name; Program reports only 5 to 7.
		for (int i = 1; i <= 7; i++) Make ("bg_dark" + i, "bg_dark" + i, null, 0, 0).AddComponent<UISprite> ();
		GameObject scroll = Make ("scroll", "scroll", null, 0, 0);
		scroll.AddComponent<UIPanel> ();
		scroll.AddComponent<UIScrollView> ();
		Make ("logo", "logo", null, 0, 1.5f);
		Make ("health_bar_hero", "health_bar_hero", null, 0, 0).AddComponent<UISprite> ();

		// Program's Stars looks GamePlay up through the name "Camera".
		GameObject cam = Make ("Camera", "MainCamera", null, 0, 0);
		cam.AddComponent<Camera> ();
		cam.AddComponent<AudioSource> ();
		GamePlay gp = cam.AddComponent<GamePlay> ();
		gp.Bg = bg;
		gp.bg1 = bg1;
		gp.bg2 = bg2;
		// Each label goes into the GamePlay field of the same name, so these names must match
		// those fields exactly.
		foreach (string label in new string[] { "lblMin", "lblSec", "lblCoin", "lblNv1", "lblNv2", "lblNv3", "lblNv4", "lblLevelHero" })
			Set (gp, label, Make (label, null, null, 0, 0).AddComponent<UILabel> ().gameObject);
		for (int i = 1; i <= 4; i++) {
			Set (gp, "progressNv" + i, Bar ("ProgressChar" + i));
			// Clicks send "OnClickNv1" to "OnClickNv4" to the camera, where GamePlay sits.
			Set (gp, "btnNv" + i, Button ("btnNv" + i, "btn_nv" + i, cam, "OnClickNv" + i));
		}
		for (int i = 1; i <= 3; i++) {
			Set (gp, "progressSkill" + i, Bar ("ProgressSkill" + i));
			Set (gp, "btnSkill" + i, Button ("btnSkill" + i, null, cam, "OnClickSkill" + i));
		}
		// SendMessage matches the method name exactly, spelling and case included.
		gp.btnPause = Button ("btnPause", null, cam, "OnCLickPause");

		// The sword tags are the ones the enemy controllers test in OnTriggerEnter2D; each unit's
		// own name also becomes its tag.
		gp.hero = Unit<Hero_Controller> ("hero", "sword_hero");
		gp.soldier1 = Unit<Soldier1_Controller> ("soldier1", "sword_sol1");
		// Soldiers 2 and 4 get no sword; their stone and spear prefabs carry the sword_sol2 and
		// sword_sol4 tags instead.
		gp.soldier2 = Unit<Soldier2_Controller> ("soldier2", null);
		gp.soldier2.GetComponent<Soldier2_Controller> ().stone = Prefab<Stone> ("stone", "sword_sol2");
		gp.soldier3 = Unit<Soldier3_Controller> ("soldier3", "sword_sol3");
		gp.soldier4 = Unit<Soldier4_Controller> ("soldier4", null);
		gp.soldier4.GetComponent<Soldier4_Controller> ().spear = Prefab<Spear> ("spear", "sword_sol4");
		gp.enemy1 = Unit<Enemy1_Controller> ("enemy1", "sword_enemy1");
		gp.enemy2 = Unit<Enemy2_Controller> ("enemy2", "sword_enemy2");
		gp.enemy3 = Unit<Enemy3_Controller> ("enemy3", "sword_enemy3");
		gp.enemy4 = Unit<Enemy4_Controller> ("enemy4", "sword_enemy4");
		gp.boss = Unit<Boss_Controller> ("boss", "sword_boss");
		// The fire, ice and lighting tags are the skill tags the enemy controllers react to.
		gp.fireSkill = Prefab ("fireSkill", "fire");
		gp.iceSkill = Prefab<IceEffect> ("iceSkill", null);
		gp.iceSkill.GetComponent<IceEffect> ().Ice = Prefab ("ice", "ice");
		gp.thunderSkill = Prefab<ThunderEffect> ("thunderSkill", "lighting");
		Fill (gp);
	}

	static void Inventory ()
	{
		InvDatabase db = Make ("Database", null, null, 0, 0).AddComponent<InvDatabase> ();
		// Only Sword and Shield have a model prefab; Armor's null attachment leaves its point
		// without a child.
		db.items.Add (Item ("Sword", InvBaseItem.Slot.Weapon, 1, 5, EngineHost.MakePrefab (new GameObject ("Sword model"))));
		db.items.Add (Item ("Shield", InvBaseItem.Slot.Shield, 2, 6, EngineHost.MakePrefab (new GameObject ("Shield model"))));
		db.items.Add (Item ("Armor", InvBaseItem.Slot.Body, 3, 8, null));

		GameObject character = Make ("Character", null, null, 0, 0);
		InvEquipment equipment = character.AddComponent<InvEquipment> ();
		character.AddComponent<EquipItems> ().itemIDs = new int[] { 0, 1 };
		GameObject button = Make ("btnRandom", null, null, 0, 0);
		button.AddComponent<EquipRandomItem> ().equipment = equipment;
		foreach (InvBaseItem.Slot slot in new InvBaseItem.Slot[] { InvBaseItem.Slot.Weapon, InvBaseItem.Slot.Shield, InvBaseItem.Slot.Body }) {
			Make ("point" + slot, null, character.transform, 0, 0).AddComponent<InvAttachmentPoint> ().slot = slot;
			UIEquipmentSlot ui = Make ("slot" + slot, null, null, 0, 0).AddComponent<UIEquipmentSlot> ();
			ui.equipment = equipment;
			ui.slot = slot;
		}
		UIItemStorage storage = Make ("Storage", null, null, 0, 0).AddComponent<UIItemStorage> ();
		// Four matches the four storage slots built below and the four Program prints.
		storage.maxItemCount = 4;
		for (int i = 0; i < 4; i++) {
			UIStorageSlot ui = Make ("storage" + i, null, storage.transform, 0, 0).AddComponent<UIStorageSlot> ();
			ui.storage = storage;
			ui.slot = i;
		}
	}

	static GameObject Make (string name, string tag, Transform parent, float x, float y)
	{
		GameObject go = new GameObject (name);
		if (tag != null) go.tag = tag;
		// The parent is set before the position, which is in world space, so x and y are scene
		// coordinates whatever the parent.
		go.transform.parent = parent;
		go.transform.position = new Vector3 (x, y, 0);
		return go;
	}

	// A prefab with a UISprite and a Collider2D, and with the component T.
	static GameObject Prefab (string name, string tag)
	{
		GameObject go = Make (name, tag, null, 0, 0);
		go.AddComponent<UISprite> ();
		go.AddComponent<Collider2D> ();
		// Components added after this call land on the prefab, not on an object in the scene.
		return EngineHost.MakePrefab (go);
	}

	static GameObject Prefab<T> (string name, string tag) where T : MonoBehaviour, new()
	{
		GameObject go = Prefab (name, tag);
		go.AddComponent<T> ();
		return go;
	}

	static GameObject Button (string name, string tag, GameObject target, string method)
	{
		GameObject go = Make (name, tag, target.transform, 0, 0);
		// The delegate captures target and method, so a click reaches the target object, not the
		// button itself.
		go.AddComponent<UIButton> ().onClick = delegate { target.SendMessage (method); };
		return go;
	}

	static GameObject Toggle (string name, GameObject target, string method)
	{
		GameObject go = Make (name, null, target.transform, 0, 0);
		go.AddComponent<UIToggle> ().onChange = delegate { target.SendMessage (method); };
		return go;
	}

	// A cooldown bar, empty at start.
	static GameObject Bar (string name)
	{
		GameObject go = Make (name, null, null, 0, 0);
		go.AddComponent<UISprite> ().fillAmount = 0;
		go.AddComponent<Progress> ();
		return go;
	}

	// The player's and the enemy's tower: a sprite with a sprite child, sound, a collider, its
	// controller and its health bar.
	static void Tower<T> (string name, float x, GameObject bg) where T : MonoBehaviour, new()
	{
		// The body sits at y -0.25 and its top child at y 0.25 over the same x; the health bar is
		// made at the root, not under the tower.
		GameObject go = Make (name, name, bg.transform, x, -0.25f);
		go.AddComponent<UISprite> ();
		Make (name + "_top", null, go.transform, x, 0.25f).AddComponent<UISprite> ();
		go.AddComponent<AudioSource> ();
		go.AddComponent<Collider2D> ();
		T controller = go.AddComponent<T> ();
		// Set throws if T has no public Health_Progress field.
		Set (controller, "Health_Progress", Make (name + "_bar", null, null, x, 0.5f).AddComponent<UISprite> ().gameObject);
		Fill (controller);
	}

	// A unit's prefab, at y -60 in prefab units, with its own health bar and, where it has one, a sword.
	static GameObject Unit<T> (string name, string swordTag) where T : MonoBehaviour, new()
	{
		// The bar is made 0.4 above the body, and the sword 0.2 to the right at body height.
		GameObject go = Make (name, name, null, 0, -60);
		Animator anim = go.AddComponent<Animator> ();
		go.AddComponent<AudioSource> ();
		go.AddComponent<Collider2D> ();
		GameObject bar = Make (name + "_bar", null, go.transform, 0, -59.6f);
		bar.AddComponent<UISprite> ();
		if (swordTag != null) Make ("sword", swordTag, go.transform, 0.2f, -60).AddComponent<Collider2D> ();
		T controller = go.AddComponent<T> ();
		// Every T used here must declare public fields anim and blood_bar; being set, they are
		// then skipped by Fill.
		Set (controller, "anim", anim);
		Set (controller, "blood_bar", bar);
		Fill (controller);
		// The finished unit becomes a prefab and is returned for GamePlay to hold.
		return EngineHost.MakePrefab (go);
	}

	static InvBaseItem Item (string name, InvBaseItem.Slot slot, int min, int max, GameObject attachment)
	{
		InvBaseItem item = new InvBaseItem ();
		item.name = name;
		item.slot = slot;
		item.minItemLevel = min;
		item.maxItemLevel = max;
		item.attachment = attachment;
		return item;
	}

	static void Set (MonoBehaviour b, string field, object value)
	{
		// GetField finds only public fields and returns null for a missing name, so a misspelt
		// field throws here instead of being ignored.
		b.GetType ().GetField (field).SetValue (b, value);
	}

	// Each public field still unset gets a plain object: a prefab with a UISprite, a clip or an atlas.
	static void Fill (MonoBehaviour b)
	{
		// The binding flags skip static fields such as a controller's damage and trig, and fields
		// of other types stay null; for Boss_Controller, die_eff and blood_action get sprite
		// prefabs and the three clips get AudioClips.
		foreach (FieldInfo f in b.GetType ().GetFields (BindingFlags.Public | BindingFlags.Instance))
			if (f.GetValue (b) == null) {
				// The placeholder carries a UISprite, on which the controllers' death code sets a
				// depth.
				if (f.FieldType == typeof (GameObject)) f.SetValue (b, Prefab (f.Name, null));
				else if (f.FieldType == typeof (AudioClip)) f.SetValue (b, new AudioClip (f.Name));
				else if (f.FieldType == typeof (UIAtlas)) f.SetValue (b, Prefab (f.Name, null).AddComponent<UIAtlas> ());
			}
	}
}
