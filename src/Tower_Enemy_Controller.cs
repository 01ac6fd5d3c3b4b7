/*
 * Holds the enemy base's health, applies hits and elemental effects from the player's side, and
 * ends the level as a win when health reaches zero. Start sets health from the current level,
 * Update mirrors it into the progress bar and calls Die once, and OnTriggerEnter2D subtracts
 * damage per colliding tag. Fire starts a repeating burn, and every elemental hit restarts the
 * DeEffect timer that ends the burn and clears the tint.
 */
using UnityEngine;
using System.Collections;

public class Tower_Enemy_Controller : MonoBehaviour {
	public GameObject Health_Progress;
	public GameObject Die_Eff;
	public GameObject winEff;
	/// <summary>
	/// Static, so it outlives this object and keeps its value until something assigns it again.
	/// </summary>
	public static float health;
	private float healthStart;
	private int countDown;
	public AudioClip dieSound;

	void Start () {
		CheckInfo ();
		healthStart = health;
		countDown = 0;
	}
	
	// Update is called once per frame
	void Update () {
		Health_Progress.GetComponent<UISprite> ().fillAmount = (health / healthStart);
		// countDown rises every frame while health is at or below zero, so Die runs only on the
		// first such frame.
		if (health <= 0) {
			countDown++;
			if (countDown == 1) {
				Die ();
			}
		}

	}
	void CheckInfo()
	{
		// Level 3 gives 6000; a level outside 1..15 leaves health at its previous static value.
		for (int i = 1; i <= 15; i++) {
			if (i == PlayerPrefs.GetInt ("level")) {
				health = i * 2000;
			}
		}
	}
	void Die()
	{
		MyAdvertisement.ShowFullNormal ();
		gameObject.GetComponent<AudioSource> ().PlayOneShot (dieSound);
		// Taking the base out of the shared enemy list means soldiers no longer find it when they
		// pick the nearest enemy.
		GamePlay.listOfEnemy.Remove (gameObject);
		GameObject.FindGameObjectWithTag ("scroll").GetComponent<UIScrollView> ().enabled = false;
		GamePlay.win = true;
		GameObject Eff = Instantiate (Die_Eff, new Vector3 (transform.position.x, transform.position.y + 5f/60, 0), Die_Eff.transform.rotation) as GameObject;
		Eff.transform.parent = GameObject.FindGameObjectWithTag("bg").transform;
		Eff.transform.localScale = new Vector3 (2, 2, 1);
		Eff.GetComponent<UISprite> ().depth = 1000;
		Destroy (Eff, 1f);
		GameObject Eff2 = Instantiate (winEff, new Vector3 (0, 0, 0), winEff.transform.rotation) as GameObject;
		Eff2.transform.parent = GameObject.FindGameObjectWithTag ("MainCamera").transform;
		Eff2.transform.localScale = winEff.transform.localScale;
		iTween.MoveTo (GameObject.FindGameObjectWithTag ("logo"), iTween.Hash ("position", new Vector3 (0, 0, 0), "speed", 1, "easetype", "linear"));
		Destroy (Eff2, 5f);
		gameObject.GetComponent<UISprite> ().depth = 0;
		gameObject.transform.GetChild (0).GetComponent<UISprite> ().depth = 0;
		AutoFade.LoadLevel ("Level", 5f, 1f, Color.black);
		// Unlocks the next level only when the level just won is the highest reached; for example,
		// winning level 4 with player_level 4 saves 5, while replaying level 2 changes nothing.
		if (PlayerPrefs.GetInt ("level") == PlayerPrefs.GetInt ("player_level") && PlayerPrefs.GetInt ("level") <= 15)
			PlayerPrefs.SetInt ("player_level", PlayerPrefs.GetInt ("player_level") + 1);
	}
	void OnTriggerEnter2D(Collider2D coll)
	{
		// A hero_level of 5 deals 200 here; a hero_level outside 1..15 deals nothing.
		if (coll.gameObject.tag == "lighting") {
			for (int i = 1; i <= 15; i++) {
				if (i == PlayerPrefs.GetInt ("hero_level")) {
					health -= i*40;
				}
			}
			transform.GetComponent<UISprite> ().color = new Color32(60, 60, 60, 255);
			transform.GetChild (0).GetComponent<UISprite> ().color = new Color32(60, 60, 60, 255);
			// The coroutine is stopped and started by name so each new hit restarts the 10-second
			// countdown instead of running a second one.
			StopCoroutine ("DeEffect");
			StartCoroutine ("DeEffect");
		} else if (coll.gameObject.tag == "fire") {
			CancelInvoke ("BloodCountDown");
			// Cancelling first keeps a second burn from running alongside the first; the burn
			// ticks immediately, then every 0.1 s until DeEffect cancels it.
			InvokeRepeating ("BloodCountDown", 0f, 0.1f);
			transform.GetComponent<UISprite> ().color = new Color32(255, 161, 161, 255);
			transform.GetChild (0).GetComponent<UISprite> ().color = new Color32(255, 161, 161, 255);
			StopCoroutine ("DeEffect");
			StartCoroutine ("DeEffect");
		} else if (coll.gameObject.tag == "ice") {
			transform.GetComponent<UISprite> ().color = new Color32(103, 173, 255, 255);
			transform.GetChild (0).GetComponent<UISprite> ().color = new Color32(103, 173, 255, 255);
			health -= 50;
			StopCoroutine ("DeEffect");
			StartCoroutine ("DeEffect");
		}else if (coll.gameObject.tag == "sword_hero" && Hero_Controller.damage > 0) {
			health -= Hero_Controller.damage;
		} else if (coll.gameObject.tag == "sword_sol1" && Soldier1_Controller.damage > 0) {
			health -= Soldier1_Controller.damage;
		} else if (coll.gameObject.tag == "sword_sol2") {
			health -= Soldier2_Controller.damage;
		} else if (coll.gameObject.tag == "sword_sol3" && Soldier3_Controller.damage > 0) {
			health -= Soldier3_Controller.damage;
		} else if (coll.gameObject.tag == "sword_sol4") {
			health -= Soldier4_Controller.damage;
		} 
	}
	void BloodCountDown()
	{
		// Each tick removes hero_level × 0.4; at hero_level 5 that is 2 per tick, about 20 per
		// second, so a full 10-second burn takes roughly 200.
		for (int i = 1; i <= 15; i++) {
			if (i == PlayerPrefs.GetInt ("hero_level")) {
				health -= i * 0.4f;
			}
		}
	}
	IEnumerator DeEffect()
	{
		yield return new WaitForSeconds (10f);
		// Because every elemental hit restarts this coroutine, a lightning or ice hit during a
		// burn also extends the burn to 10 s after that hit.
		CancelInvoke ("BloodCountDown");
		transform.GetComponent<UISprite> ().color = new Color32(255, 255, 255, 255);
		transform.GetChild (0).GetComponent<UISprite> ().color = new Color32(255, 255, 255, 255);
	}
}
