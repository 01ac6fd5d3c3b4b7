/*
 * Drains a UISprite fill each frame at a rate chosen by the object's name; names not listed are
 * left unchanged.
 */
using UnityEngine;
using System.Collections.Generic;

public class Progress : MonoBehaviour {

	private static  Dictionary  <string,int>  cd;
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		switch(gameObject.name){
		case "ProgressChar1":
			// Steps are per frame and not scaled by time, so a full bar at 0.001 empties in 1000
			// frames whatever the frame rate.
			gameObject.GetComponent<UISprite>().fillAmount -= 0.001f;
			break;
		case "ProgressChar2":
			gameObject.GetComponent<UISprite>().fillAmount -= 0.0009f;
			break;
		case "ProgressChar3":
			gameObject.GetComponent<UISprite>().fillAmount -= 0.0008f;
			break;
		case "ProgressChar4":
			gameObject.GetComponent<UISprite>().fillAmount -= 0.0007f;
			break;
		case "ProgressSkill1":
			gameObject.GetComponent<UISprite>().fillAmount -= 0.0006f;
			break;
		case "ProgressSkill2":
			gameObject.GetComponent<UISprite>().fillAmount -= 0.0004f;
			break;
		case "ProgressSkill3":
			gameObject.GetComponent<UISprite>().fillAmount -= 0.0003f;
			break;
		}
	}
}
