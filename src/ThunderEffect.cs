using UnityEngine;

/// <summary>
/// Has no behaviour. Attaching it only adds empty per-frame calls.
/// </summary>
public class ThunderEffect : MonoBehaviour {

	// Use this for initialization
	void Start () {
	}
	
	// Update is called once per frame
	void Update () {
	}
}
