/*
 * Holds the player's base health, takes damage from enemy weapons, and ends the level as a loss
 * when health reaches zero. Start sets health from the current level, and Update mirrors it into
 * the progress bar and calls Die once. Die disables the scroll view and the four unit buttons
 * before showing the lose effect and loading the "Level" scene.
 */
using UnityEngine;
	
public class Tower_Hero_Controller : MonoBehaviour {
	public GameObject Health_Progress;
	public GameObject Die_Eff;
	public GameObject loseEff;
	/// <summary>
	/// Static, so it outlives this object and can be read or changed by any code.
	/// </summary>
	public static float health;
	private float healthStart;
	private int countDown;
	public AudioClip bang;
	public AudioClip dieSound;

	void Start () {
		CheckInfo ();
		healthStart = health;
		countDown = 0;
	}
	
	// Update is called once per frame
	void Update () {
		// For example, 1500 left of a 3000 start fills the bar halfway.
		Health_Progress.GetComponent<UISprite> ().fillAmount = (health / healthStart);
		// countDown makes Die run only once, on the first frame health is at or below zero.
		if (health <= 0) {
			countDown++;
			if (countDown == 1) {
				Die ();
			}
		}

	}
	void Die()
	{
		MyAdvertisement.ShowFullNormal ();
		gameObject.GetComponent<AudioSource> ().PlayOneShot (dieSound);
		// Takes the base out of GamePlay.listOfHero, the same shared list a soldier leaves when it
		// dies.
		GamePlay.listOfHero.Remove (gameObject);
		GameObject.FindGameObjectWithTag ("scroll").GetComponent<UIScrollView> ().enabled = false;
		// Disables the four buttons so they can no longer be pressed while the lose effect plays.
		GameObject.FindGameObjectWithTag ("btn_nv1").GetComponent<UIButton> ().enabled = false;
		GameObject.FindGameObjectWithTag ("btn_nv2").GetComponent<UIButton> ().enabled = false;
		GameObject.FindGameObjectWithTag ("btn_nv3").GetComponent<UIButton> ().enabled = false;
		GameObject.FindGameObjectWithTag ("btn_nv4").GetComponent<UIButton> ().enabled = false;
		GameObject Eff = Instantiate (Die_Eff, new Vector3 (transform.position.x, transform.position.y + 5f/60, 0), Die_Eff.transform.rotation) as GameObject;
		Eff.transform.parent = GameObject.FindGameObjectWithTag("bg").transform;
		Eff.transform.localScale = new Vector3 (2, 2, 1);
		Eff.GetComponent<UISprite> ().depth = 1000;
		Destroy (Eff, 1f);
		GameObject Eff2 = Instantiate (loseEff, new Vector3 (0, 0, 0), loseEff.transform.rotation) as GameObject;
		Eff2.transform.parent = GameObject.FindGameObjectWithTag ("MainCamera").transform;
		Eff2.transform.localScale = loseEff.transform.localScale;
		iTween.MoveTo (GameObject.FindGameObjectWithTag ("logo"), iTween.Hash ("position", new Vector3 (0, 0, 0), "speed", 1, "easetype", "linear"));
		Destroy (Eff2, 5f);
		gameObject.GetComponent<UISprite> ().depth = 0;
		gameObject.transform.GetChild (0).GetComponent<UISprite> ().depth = 1;
		AutoFade.LoadLevel ("Level", 5f, 1f, Color.black);
	}
	void CheckInfo()
	{
		for (int i = 1; i <= 15; i++) {
			if (i == PlayerPrefs.GetInt ("level")) {
				// Level 2 gives 3000, less than the enemy base's 4000 at the same level; levels
				// outside 1..15 keep the previous static value.
				health = i*1500;
			}
		}
	}
	void OnTriggerEnter2D(Collider2D coll)
	{
		// Only the first matching tag applies; enemy2 and enemy4 hits play the bang sound and
		// subtract damage without the positive-damage check.
		if (coll.gameObject.tag == "sword_boss" && Boss_Controller.damage > 0) {
			health -= Boss_Controller.damage;
		} else if (coll.gameObject.tag == "sword_enemy1" && Enemy1_Controller.damage > 0) {
			health -= Enemy1_Controller.damage;
		} else if (coll.gameObject.tag == "sword_enemy2") {
			gameObject.GetComponent<AudioSource> ().PlayOneShot (bang);
			health -= Enemy2_Controller.damage;
		} else if (coll.gameObject.tag == "sword_enemy3" && Enemy3_Controller.damage > 0) {
			health -= Enemy3_Controller.damage;
		} else if (coll.gameObject.tag == "sword_enemy4") {
			gameObject.GetComponent<AudioSource> ().PlayOneShot (bang);
			health -= Enemy4_Controller.damage;
		} 
	}
}
