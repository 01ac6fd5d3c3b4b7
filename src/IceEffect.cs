/*
 * Animates a falling skill projectile. Start sends it 1.25 units ahead in the hero's facing
 * direction and 1.875 down. A coroutine then shakes the background and drops an Ice object beside
 * the hero.
 */
using UnityEngine;
using System.Collections;

public class IceEffect : MonoBehaviour {
	public GameObject Ice;
	GameObject Bg;
	GameObject hero;
	// Use this for initialization
	void Start () 
	{
		Bg = GameObject.FindGameObjectWithTag ("bg");
		hero = GameObject.FindGameObjectWithTag ("hero");
		if (Hero_Controller.moveForward) {
				iTween.MoveTo (gameObject, iTween.Hash ("position", new Vector3 (transform.position.x + 1.2500001f, transform.position.y - 1.8750001f, 0), "speed", 4, "easetype", "linear"));
		}
		else{
				iTween.MoveTo (gameObject, iTween.Hash ("position", new Vector3 (transform.position.x - 1.2500001f, transform.position.y - 1.8750001f, 0), "speed", 4, "easetype", "linear"));
		}
		// The coroutine fires at 0.45 s, just before this 0.5 s destroy would stop it.
		Destroy (gameObject, 0.5f);
		StartCoroutine (IceStart ());
	}
	
	IEnumerator IceStart () 
	{
		yield return new WaitForSeconds (0.45f);
		iTween.ShakePosition (Bg, new Vector3 (0.03f, 0.03f, 0), 0.5f);
		GameObject ice;
		if (Hero_Controller.moveForward) {
				// The ice is placed at height 0 under "bg" and lasts ten seconds.
				ice = Instantiate (Ice, new Vector3 (hero.transform.position.x + 1.2500001f, 0, 0), Ice.transform.rotation) as GameObject;
		} else {
				ice = Instantiate (Ice, new Vector3 (hero.transform.position.x - 1.2500001f, 0, 0), Ice.transform.rotation) as GameObject;						
		}
		ice.transform.parent = Bg.transform;
		ice.transform.localScale = new Vector3 (1, 1, 1);
		Destroy (ice, 10f);
	}
	void Update () {
		
	}
}
