using UnityEngine;

public class Spear : MonoBehaviour {

	// Use this for initialization
	void Start () {
	}
	
	// Update is called once per frame
	void Update () {
		transform.Translate (Vector3.right * 1f * Time.deltaTime);
	}
	/// <summary>
	/// The projectile removes itself only when it touches an object in listOfEnemy. Any other
	/// collider is passed through.
	/// </summary>
	void OnTriggerEnter2D(Collider2D coll){
		foreach (GameObject e in GamePlay.listOfEnemy) {
			if (coll.gameObject == e) {
				Destroy (gameObject);
			}
		}

	}
}
