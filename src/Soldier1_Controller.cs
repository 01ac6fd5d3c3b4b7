/*
 * Moves a melee soldier right along the lane, stopping to attack when the nearest enemy is within
 * 0.4166667 units. Health comes from the "health1" preference, and damage comes from "dame1" when
 * Attack runs. trig and damage are static, so every instance of this class shares one value.
 * Incoming hits are read from the attacker classes' static damage. At zero health, die removes the
 * soldier from GamePlay.listOfHero and destroys it.
 */
using UnityEngine;
using System.Collections.Generic;

public class Soldier1_Controller : MonoBehaviour {
	private float speed;
	private float health;
	public Animator anim;
	public static string trig;
	public static int damage;
	private float health_start;
	public GameObject blood_bar;
	public GameObject die_eff;
	public GameObject blood_action;
	public AudioClip dieSound;
	public AudioClip attackSound;
	public AudioClip bang;
	public AudioClip attackSound2;
	// Use this for initialization
	void Start () {
		speed = 0.18f;
		trig = "idle";
		health = PlayerPrefs.GetInt ("health1");
		// The start value is the denominator for the bar fill, so 150 of 300 fills half.
		health_start = health;
	}
	
	// Update is called once per frame
	void Update () {
		blood_bar.GetComponent<UISprite> ().fillAmount = health / health_start;
		if (health <= 0)
			die ();
		if (GamePlay.listOfEnemy.Count > 1) {
			// Puts the nearest enemy at index 0, which the distance test below uses.
			SortList (GamePlay.listOfEnemy);
				}
		// With no enemies, no trigger is sent to the animator; only the speed is reset.
		if (GamePlay.listOfEnemy.Count == 0) {
			trig = "idle";
			speed = 0.18f;
		}
		else{
			if(Vector3.Distance(transform.position,GamePlay.listOfEnemy[0].transform.position)<0.4166667f){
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
		// The speed set above decides whether this frame moves, at 0.18 units per second to the
		// right.
		transform.Translate (Vector3.right * speed * Time.deltaTime);
		
	}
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
	/// <summary>
	/// Sets the shared damage from "dame1"; Idle zeroes it again.
	/// </summary>
	void Attack(){
		gameObject.GetComponent<AudioSource> ().PlayOneShot (attackSound);
		gameObject.GetComponent<AudioSource> ().PlayOneShot (attackSound2);
		damage = PlayerPrefs.GetInt("dame1");
	}
	void die(){
		// Plays the death clip, then drops the soldier from the hero list before the object is
		// destroyed.
		audio.PlayOneShot (dieSound);
		GamePlay.listOfHero.Remove (gameObject);
		Vector3 p = transform.position;
		GameObject de = Instantiate (die_eff, new Vector3 (p.x, p.y +0.20833334f,0), die_eff.transform.rotation) as GameObject;
		de.transform.parent = GameObject.FindGameObjectWithTag("bg").transform;
		de.transform.localScale = new Vector3(0.5f,0.5f,1f);
		// Depth 150 orders the effect among UI sprites; the other soldier types use 250 and 350.
		de.GetComponent<UISprite>().depth = 150;
		Destroy(de, 1);
		Destroy (gameObject);
	}
	void Blood(){
		GameObject ha = Instantiate (blood_action, new Vector3 (transform.position.x + 0.16666667f, transform.position.y + 0.37500003f, 0f),blood_action.transform.rotation) as GameObject;
		ha.transform.parent = GameObject.FindGameObjectWithTag("bg").transform;
		ha.transform.localScale = new Vector3(-0.8f,0.8f,1f);
		Destroy (ha, 0.5f);
	}
	void OnTriggerEnter2D(Collider2D coll){
		// Same hit rules as the hero: tagged attackers subtract their class's static damage, with
		// blood shown only for boss, enemy1 and enemy3.
		if (coll.gameObject.tag == "sword_boss" && Boss_Controller.damage > 0) {
			health -= Boss_Controller.damage;
			Blood();
		} else if (coll.gameObject.tag == "sword_enemy1" && Enemy1_Controller.damage > 0) {
			health -= Enemy1_Controller.damage;
			Blood();
		} else if (coll.gameObject.tag == "sword_enemy2") {
			gameObject.GetComponent<AudioSource> ().PlayOneShot (bang);
			health -= Enemy2_Controller.damage;
		} else if (coll.gameObject.tag == "sword_enemy3" && Enemy3_Controller.damage > 0) {
			health -= Enemy3_Controller.damage;
			Blood();
		} else if (coll.gameObject.tag == "sword_enemy4") {
			gameObject.GetComponent<AudioSource> ().PlayOneShot(bang);
			health -= Enemy4_Controller.damage;
		}
	}
	void OnTriggerExit2D(Collider2D coll){
	}
}
