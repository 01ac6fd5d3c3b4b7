/*
 * Drives one allied spear-throwing unit that walks right until the nearest enemy is in range, then
 * stops and plays its attack animation. Each frame Update refreshes the health bar, rereads the
 * shared damage value, reorders GamePlay.listOfEnemy so the nearest enemy sits first, and picks
 * speed and trigger from that distance. Hits arrive through OnTriggerEnter2D, which lowers health
 * by the static damage of the attacker's controller. Update destroys the unit once health drops to
 * zero or below.
 */
using System.Collections.Generic;
using UnityEngine;

public class Soldier4_Controller : MonoBehaviour {
	private float speed;
	private float health;
	public Animator anim;
	/// <summary>
	/// Static, so every instance shares whichever trigger was written last by any of them.
	/// </summary>
	public static string trig;
	/// <summary>
	/// Static and reloaded from the "dame4" preference every frame; the enemy tower reads it when a
	/// "sword_sol4" collider hits it.
	/// </summary>
	public static int damage;
	private float health_start;
	private GameObject bg;
	public GameObject spear;
	public GameObject blood_bar;
	public GameObject die_eff;
	public GameObject blood_action;
	public AudioClip attackSound;
	public AudioClip bang;
	public AudioClip attackSound2;

	// Use this for initialization
	void Start () {
		speed = 0.18f;
		trig = "idle";
		health = PlayerPrefs.GetInt ("health4");
		health_start = health;
		bg = GameObject.FindGameObjectWithTag ("bg");
	}
	void Update()
	{
		// Ratio of current to starting health; for example, 300 of 400 gives a bar three quarters
		// full.
		blood_bar.GetComponent<UISprite> ().fillAmount = health / health_start;
		damage = PlayerPrefs.GetInt ("dame4");
		if (health <= 0) {
			die ();
			GamePlay.listOfHero.Remove (gameObject);
		}

		if (GamePlay.listOfEnemy.Count > 1) {
			SortList (GamePlay.listOfEnemy);
		} 
		if (GamePlay.listOfEnemy.Count == 0) {
			trig = "idle";
			speed = 0.18f;
		} else if (Vector3.Distance (transform.position, GamePlay.listOfEnemy [0].transform.position) < 35f/12) {
			speed = 0;
			trig = "attack";
			anim.SetTrigger (trig);
		} else {
			speed = 0.18f;
			trig = "idle";
			anim.SetTrigger (trig);
		}
		transform.Translate (Vector3.right * speed * Time.deltaTime);
	}
	void SortList(List<GameObject> l)
	{
		for (int i = 0; i < l.Count - 1; i++) {
			for (int j = 1; j < l.Count; j++) {
				if (Vector3.Distance (transform.position, l [i].transform.position) > Vector3.Distance (transform.position, l [j].transform.position)) {
					GameObject temp = l [i];
					l [i] = l [j];
					l [j] = temp;
				}
			}
		}
	}
	void Attack()
	{
		gameObject.GetComponent<AudioSource> ().PlayOneShot (attackSound);
		gameObject.GetComponent<AudioSource> ().PlayOneShot (attackSound2);
		// Spawns the projectile slightly above the unit and parents it to the "bg" object so it
		// shares that object's space with the other spawned effects.
		GameObject sp = Instantiate (spear, new Vector3 (transform.position.x, transform.position.y + 0.05416667f, 0), spear.transform.rotation) as GameObject;
		sp.transform.parent = bg.transform;
		sp.transform.localScale = new Vector3 (0.3f, 0.3f, 1);
	}
	void die()
	{
		Vector3 pos = transform.position;
		GameObject Eff = Instantiate (die_eff, new Vector3 (pos.x, pos.y + 5f/24, 0), die_eff.transform.rotation) as GameObject;
		Eff.transform.parent = GameObject.FindGameObjectWithTag("bg").transform;
		Eff.transform.localScale = new Vector3 (0.5f, 0.5f, 1);
		Eff.GetComponent<UISprite> ().depth = 450;
		Destroy (Eff, 1f);
		Destroy (gameObject);
	}
	void Blood()
	{
		GameObject b = Instantiate (blood_action, new Vector3 (transform.position.x + 0.16666667f, transform.position.y + 0.37500003f, 0), blood_action.transform.rotation) as GameObject;
		b.transform.parent = GameObject.FindGameObjectWithTag("bg").transform;
		b.transform.localScale = new Vector3 (-0.8f, 0.8f, 1);
		Destroy (b, 0.5f);
	}
	void OnTriggerEnter2D(Collider2D coll)
	{
		// Only the first matching tag applies; the enemy2 and enemy4 branches play the bang sound
		// instead of spawning blood, and they subtract damage without checking that it is
		// positive.
		if (coll.gameObject.tag == "sword_boss" && Boss_Controller.damage > 0) {
			health -= Boss_Controller.damage;
			Blood ();
		} else if (coll.gameObject.tag == "sword_enemy1" && Enemy1_Controller.damage > 0) {
			health -= Enemy1_Controller.damage;
			Blood ();
		} else if (coll.gameObject.tag == "sword_enemy2") {
			gameObject.GetComponent<AudioSource> ().PlayOneShot (bang);
			health -= Enemy2_Controller.damage;
		} else if (coll.gameObject.tag == "sword_enemy3" && Enemy3_Controller.damage > 0) {
			health -= Enemy3_Controller.damage;
			Blood ();
		} else if (coll.gameObject.tag == "sword_enemy4") {
			gameObject.GetComponent<AudioSource> ().PlayOneShot (bang);
			health -= Enemy4_Controller.damage;
		} 
	}
}
