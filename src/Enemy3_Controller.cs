/*
 * Drives the third enemy type, with 500 health: it walks left, stops and triggers its attack once
 * the nearest hero is in reach, and dies at zero health. Attack sets a static damage of 20 shared
 * by all Enemy3 objects and Idle clears it, both reached by message name. Touching colliders lower
 * health by their tag, and death spawns an effect, removes the enemy from the enemy list and adds
 * 20 experience.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class Enemy3_Controller : MonoBehaviour {
	private float speed;
	private float health;
	public Animator anim;
	public static string trig;
	public static int damage;
	private float health_start;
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
		health = 500;
		health_start = health;
	}
	
	// Update is called once per frame
	void Update () {
		// e.g. 400 of 500 health gives 0.8.
		blood_bar.GetComponent<UISprite> ().fillAmount = health / health_start;
		if (health <= 0) {
			die ();
		}
		// Sorting leaves the nearest hero at index 0 for the check below.
		if (GamePlay.listOfHero.Count > 1) {
			SortList (GamePlay.listOfHero);
				}
		if (GamePlay.listOfHero.Count == 0) {
			trig = "idle";
			speed = 0.18f;
		}
		else{
			// Closer than 0.4166667 units it stops and triggers "attack"; farther it walks and
			// triggers "idle".
			if(Vector3.Distance(transform.position,GamePlay.listOfHero[0].transform.position)<0.4166667f){
				speed=0f;
				trig="attack";
				anim.SetTrigger(trig);
			}
			else{
				speed=0.18f;
				trig="idle";
				anim.SetTrigger(trig);
			}
		}
		// Moves 0.006 units left per 1/30 s frame while walking, none while attacking.
		transform.Translate (Vector3.left * speed * Time.deltaTime);
		
	}
	/// <summary>
	/// Reorders the shared GamePlay.listOfHero in place; only index 0, set by the i = 0 pass, is
	/// relied on.
	/// </summary>
	void SortList(List <GameObject> l){
		for (int i = 0; i < (l.Count -1); i++) {
			for (int j = 1; j < l.Count; j++) {
				if(Vector3.Distance(transform.position,l[i].transform.position) > Vector3.Distance(transform.position,l[j].transform.position)){
					GameObject temp = l[i];
					l[i] = l[j];
					l[j] =  temp;
				}
			}
		}
	}
	void Idle(){
		damage = 0;
	}
	void Attack(){
		gameObject.GetComponent<AudioSource> ().PlayOneShot (attackSound);
		gameObject.GetComponent<AudioSource> ().PlayOneShot (attackSound2);
		damage = 20;
	}
	void die(){
		GamePlay.listOfEnemy.Remove (gameObject);
		Vector3 p = transform.position;
		GameObject de = Instantiate (die_eff, new Vector3 (p.x, p.y +0.20833334f,0), die_eff.transform.rotation) as GameObject;
		de.transform.parent = GameObject.FindGameObjectWithTag("bg").transform;
		de.transform.localScale = new Vector3(0.5f,0.5f,1f);
		// The effect sits above the body under "bg" with depth 360 and is removed after one
		// second.
		de.GetComponent<UISprite>().depth = 360;
		Destroy(de, 1);
		// Killing an enemy is the hero's only source of experience.
		Hero_Controller.exp += 20;
		Hero_Controller.CheckLevel ();
		Destroy (gameObject);
	}
	void Blood(){
		GameObject ha = Instantiate (blood_action, new Vector3 (transform.position.x + 0.16666667f, transform.position.y + 0.37500003f, 0f),blood_action.transform.rotation) as GameObject;
		ha.transform.parent = GameObject.FindGameObjectWithTag("bg").transform;
		ha.transform.localScale = new Vector3(-0.8f,0.8f,1f);
		Destroy (ha, 0.5f);
	}
	void OnTriggerEnter2D(Collider2D coll){
		if (coll.gameObject.tag == "lighting") {
			for (int i = 1; i <= 15; i++) {
				if (i == PlayerPrefs.GetInt ("hero_level")) {
					// e.g. hero level 5 takes 200 per lightning hit.
					health -= i*40;
				}
			}
			StopCoroutine ("DeEffect");
			StartCoroutine ("DeEffect");
		} else if (coll.gameObject.tag == "fire") {
			CancelInvoke ("BloodCountDown");
			// At hero level 5 each tick every 0.1 s takes 2, about 200 over the 10 s before
			// DeEffect stops it.
			InvokeRepeating ("BloodCountDown", 0f, 0.1f);
			StopCoroutine ("DeEffect");
			StartCoroutine ("DeEffect");
		} else if (coll.gameObject.tag == "ice") {
			// Ice deals a flat 50 and restarts the 10 s burn timer.
			health -= 50;
			StopCoroutine ("DeEffect");
			StartCoroutine ("DeEffect");
		} else if (coll.gameObject.tag == "sword_hero" && Hero_Controller.damage > 0) {
			health -= Hero_Controller.damage;
			Blood();
		} else if (coll.gameObject.tag == "sword_sol1" && Soldier1_Controller.damage > 0) {
			health -= Soldier1_Controller.damage;
			Blood();
		} else if (coll.gameObject.tag == "sword_sol2") {
			gameObject.GetComponent<AudioSource> ().PlayOneShot (bang);
			health -= Soldier2_Controller.damage;
		} else if (coll.gameObject.tag == "sword_sol3" && Soldier3_Controller.damage > 0) {
			health -= Soldier3_Controller.damage;
			Blood();
		} else if (coll.gameObject.tag == "sword_sol4") {
			// The spear hurts on every contact, with a bang and no blood.
			gameObject.GetComponent<AudioSource> ().PlayOneShot (bang);
			health -= Soldier4_Controller.damage;
		}
	}
	void BloodCountDown(){
		for (int i = 1; i <= 15; i++) {
			if (i == PlayerPrefs.GetInt ("hero_level")) {
				health -= i * 0.4f;
			}
		}
	}
	IEnumerator DeEffect(){
		yield return new WaitForSeconds (10f);
		CancelInvoke ("BloodCountDown");
	}
}
