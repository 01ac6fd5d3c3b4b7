/*
 * Drives the player hero: each frame it updates two health bars, keeps the nearest enemy at index
 * 0 of GamePlay.listOfEnemy, and picks a skill, attack or idle animation trigger with a matching
 * speed. Level, damage and health come from PlayerPrefs. Most state is static (moveForward,
 * status, speed, damage, level, exp), so other classes read and set it directly. Hits arrive
 * through OnTriggerEnter2D. Reaching zero health starts the die coroutine, which returns the hero
 * to the tower and revives it after ten seconds.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class Hero_Controller : MonoBehaviour {

	public static bool moveForward;
	/// <summary>
	/// False while the hero is dead; the enemy-present branch of Update does nothing until die sets
	/// it back to true.
	/// </summary>
	public static bool status;
	public static float speed;
	public static string trig;
	/// <summary>
	/// Nonzero from Attack until Idle or death; CheckInfo also gives it the level value at start.
	/// </summary>
	public static int damage;
	public static int level;
	public static int exp;
	public GameObject blood_bar;
	public GameObject hero_die;
	public GameObject blood_action;
	public Animator anim;
	private float health_start;
	private float health;
	public static bool canMove;
	public AudioClip attackSound;
	public AudioClip bang;
	public AudioClip attackSound2;

	// Use this for initialization
	void Start () {
		exp = PlayerPrefs.GetInt ("exp");
		// Order matters: CheckLevel saves "hero_level" before CheckInfo reads it.
		CheckLevel ();
		CheckInfo ();
		moveForward = true;
		canMove=true;
		status = true;
		speed = 0.18f;
		trig = "idle";
		// Full health from CheckInfo becomes the denominator for both bar fill ratios.
		health_start = health;
	}
	void CheckInfo(){
		// Only the loop value equal to the saved level writes; level 3 gives damage 60 and health
		// 1500.
		for(int i=1;i<=15;i++){
			if( i == PlayerPrefs.GetInt("hero_level")){
				damage = i*20;
				health = i*500;
			}
		}
	}
	/// <summary>
	/// Maps cumulative exp to levels 1 to 15, with each band's upper bound inclusive: 100 is level
	/// 1, 101 is level 2 and 300 is level 3. A negative exp matches no branch and leaves level as
	/// it was. Both values are written back to PlayerPrefs.
	/// </summary>
	public static void CheckLevel(){
		if(exp >=0 && exp <= 100){
			level = 1;
		}else if(exp > 100 && exp <= 200){
			level = 2;
		}else if(exp > 200 && exp <= 350){
			level = 3;
		}else if(exp >350 && exp <= 550){
			level = 4;
		}else if(exp >550 && exp <= 800){
			level = 5;
		}else if(exp >800 && exp <= 1100){
			level = 6;
		}else if(exp >1100 && exp <= 1450){
			level = 7;
		}else if(exp >1450 && exp <= 1850){
			level = 8;
		}else if(exp >1850 && exp <= 2300){
			level = 9;
		}else if(exp >2300 && exp <= 2800){
			level = 10;
		}else if(exp >2800 && exp <= 3350){
			level = 11;
		}else if(exp >3350 && exp <= 3950){
			level = 12;
		}else if(exp >3950 && exp <= 4600){
			level = 13;
		}else if(exp >4600 && exp <= 5300){
			level = 14;
		}else if(exp >5300){
			level = 15;
		}
		PlayerPrefs.SetInt ("exp", exp);
		PlayerPrefs.SetInt ("hero_level", level);
	}

	// Update is called once per frame
	void Update () {
		blood_bar.GetComponent<UISprite> ().fillAmount = health / health_start;
		GameObject.FindGameObjectWithTag ("health_bar_hero").GetComponent<UISprite> ().fillAmount = health / health_start;
		// die restores health before its first yield, so the coroutine starts once per death
		// rather than every frame.
		if (health <= 0)
			StartCoroutine(die());
		// Everything below targets listOfEnemy[0], so the list is reordered first.
		if (GamePlay.listOfEnemy.Count > 1) {
			SortList (GamePlay.listOfEnemy);
				}
		if (moveForward) {
			transform.Translate (Vector3.right * speed * Time.deltaTime);
			// A negative x scale is used while walking right; it is flipped only when positive.
			if (transform.localScale.x > 0)
				transform.localScale = new Vector3 (-transform.localScale.x, transform.localScale.y, transform.localScale.z);
				
			if (GamePlay.listOfEnemy.Count == 0) {
				// With no enemies, an active skill stops the hero to play "skill"; otherwise the
				// hero walks at the default 0.18.
				if(GamePlay.skill_enable1 || GamePlay.skill_enable2 || GamePlay.skill_enable3)
				{
					speed = 0f;
					trig = "skill";
					anim.SetTrigger (trig);
				}
				else if(!GamePlay.skill_enable1 && !GamePlay.skill_enable2 && !GamePlay.skill_enable3)
				{
					speed = 0.18f;
					trig = "idle";
					anim.SetTrigger (trig);
				}
			}	
			else {
				// Within 0.4166667 of the nearest enemy the hero stops and attacks; farther away
				// it walks. An active skill overrides both. When status is false, none of the four
				// branches runs and speed stays as die left it.
				if ( (Vector3.Distance (transform.position, GamePlay.listOfEnemy [0].transform.position) < 0.4166667f) && (GamePlay.skill_enable1 || GamePlay.skill_enable2 || GamePlay.skill_enable3) && status){
						speed = 0f;
						trig = "skill";
						anim.SetTrigger (trig);
			}
				else if ( (Vector3.Distance (transform.position, GamePlay.listOfEnemy [0].transform.position) < 0.4166667f) && !GamePlay.skill_enable1 && !GamePlay.skill_enable2 && !GamePlay.skill_enable3 && status){
						speed = 0f;
						trig = "attack";
						anim.SetTrigger (trig);
				}
				else if ( (Vector3.Distance (transform.position, GamePlay.listOfEnemy [0].transform.position) >= 0.4166667f) && (GamePlay.skill_enable1 || GamePlay.skill_enable2 || GamePlay.skill_enable3) && status){
						speed = 0f;
						trig = "skill";
						anim.SetTrigger (trig);
				}
				else if ( (Vector3.Distance (transform.position, GamePlay.listOfEnemy [0].transform.position) >= 0.4166667f) && !GamePlay.skill_enable1 && !GamePlay.skill_enable2 && !GamePlay.skill_enable3 && status){
					speed = 0.18f;
					trig = "idle";
					anim.SetTrigger (trig);
				}
			}	
		} else {
			// Retreat branch: the hero walks left, always shows idle, and faces with a positive x
			// scale.
			transform.Translate (Vector3.left * speed * Time.deltaTime);
			trig = "idle";
			if(status)
				speed = 0.18f;
			else
				speed = 0;
			anim.SetTrigger (trig);
			if (transform.localScale.x < 0)
				transform.localScale = new Vector3 (-transform.localScale.x, transform.localScale.y, transform.localScale.z);
			// Keeps the hero from going past a point 0.4166667 left of the tower.
			if (transform.position.x < (GameObject.FindGameObjectWithTag ("tower_hero").transform.position.x - 0.4166667f))
				transform.position = new Vector3 (GameObject.FindGameObjectWithTag ("tower_hero").transform.position.x - 0.4166667f, transform.position.y, 0);
		}
	}

	/// <summary>
	/// The i = 0 pass compares index 0 with every other element and swaps in any closer one, so
	/// index 0 ends as the nearest enemy. The shared list is changed in place.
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
	void Blood(){
		// Spawns a hit effect above and in front of the hero, under "bg", and removes it after
		// half a second.
		GameObject ha = Instantiate (blood_action, new Vector3 (transform.position.x + 0.16666667f, transform.position.y + 0.37500003f, 0f),blood_action.transform.rotation) as GameObject;
		ha.transform.parent = GameObject.FindGameObjectWithTag("bg").transform;
		ha.transform.localScale = new Vector3(-0.8f,0.8f,1f);
		Destroy (ha, 0.5f);
	}

	IEnumerator die(){
		status = false;
		speed = 0f;
		damage = 0;
		trig = "idle";
		// Freezing the animator holds the pose during the ten-second wait.
		anim.GetComponentInChildren<Animator>().speed = 0f;
		Vector3 pos = transform.position;
		GameObject hd = Instantiate (hero_die, new Vector3 (pos.x, pos.y +0.20833334f,0), hero_die.transform.rotation) as GameObject;
		hd.transform.parent = GameObject.FindGameObjectWithTag("bg").transform;
		hd.transform.localScale = new Vector3(0.5f,0.5f,1f);
		hd.GetComponent<UISprite>().depth = 550;
		Destroy(hd, 1);
		// Health returns to level*500 at once, before the revive wait.
		for (int i = 1; i <= 15; i++) {
			if(i == PlayerPrefs.GetInt("hero_level")){
				health = i*500;
			}
		}
		gameObject.transform.position = new Vector3(GameObject.FindGameObjectWithTag ("tower_hero").transform.position.x - 0.4166667f, -0.083333336f,0f);
		// status stays false for ten seconds, which blocks the attack and skill branches.
		yield return new WaitForSeconds (10);
		status = true;
		anim.GetComponentInChildren<Animator>().speed = 1f;
	}

	void Idle(){
		damage = 0;
	}
	/// <summary>
	/// Plays two clips and sets damage to level*20, for example 80 at level 4. Idle sets it back to
	/// 0, so contact only hurts between the two calls.
	/// </summary>
	void Attack(){
		gameObject.GetComponent<AudioSource> ().PlayOneShot (attackSound);
		gameObject.GetComponent<AudioSource> ().PlayOneShot (attackSound2);
		for (int i = 1; i <= 15; i++) {
			if(i == PlayerPrefs.GetInt("hero_level")){
				damage = i*20;
			}
		}
	}
	void OnTriggerEnter2D(Collider2D coll){
		// Each attacker tag subtracts that class's static damage. Boss, enemy1 and enemy3 hits
		// count only when their damage is positive, and they show blood. Enemy2 and enemy4 hits
		// play the bang clip instead, with no check that damage is positive.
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
	void OnTriggerStay2D(Collider2D coll){
	}
	void OnTriggerExit2D(Collider2D coll){
	}
}
