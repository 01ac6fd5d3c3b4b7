/*
 * Sets up the main menu. It scales the menu to the panel's view size against an 800x480 layout and
 * saves that scale in PlayerPrefs, writes default save values, and sets the music and sound
 * toggles from stored flags. It then slides the decorations and logo back into place and shows the
 * buttons after a delay. Escape exits through MyAdvertisement when isAd() is true and otherwise
 * quits, and the toggle handlers store 1 or 0 under "music" and "sound".
 */
using UnityEngine;
using System.Collections;

public class Menu_Controller : MonoBehaviour {

	
	public GameObject bg,deco1,deco2,logo,btnStart,btnMusic,btnSound;
	Vector3 deco1_pos,deco2_pos,logo_pos;
	public AudioClip btnClick;
	
	
	void Start ()
	{
		
		// Scale Image
		GameObject panel = GameObject.FindGameObjectWithTag("panel");
		// Each axis is the view size divided by the 800x480 layout, so a 1600x960 view gives a
		// scale of (2, 2, 0).
		Vector3 v3 = new Vector3(panel.GetComponent<UIPanel>().GetViewSize().x/800,
		                         panel.GetComponent<UIPanel>().GetViewSize().y/480,
		                         0);
		gameObject.transform.localScale = v3;
		PlayerPrefs.SetFloat("scaleX",v3.x);
		PlayerPrefs.SetFloat("scaleY",v3.y);
		CheckInfo();
		CheckSound();
		// get position
		deco1_pos = deco1.transform.position;
		deco2_pos = deco2.transform.position;
		logo_pos = logo.transform.position;
		// Hide button
		btnStart.SetActive(false);
		btnMusic.SetActive(false);
		btnSound.SetActive(false);
		
		// move img
		deco1.transform.position = new Vector3(deco1.transform.position.x-20,deco1.transform.position.y,0);
		deco2.transform.position = new Vector3(deco2.transform.position.x+20,deco2.transform.position.y,0);
		logo.transform.position = new Vector3(logo.transform.position.x,logo.transform.position.y+10,0);
		iTween.MoveTo(deco1,iTween.Hash("position",deco1_pos,"time",1));
		iTween.MoveTo(deco2,iTween.Hash("position",deco2_pos,"time",1));
		iTween.MoveTo(logo,iTween.Hash("position",logo_pos,"time",1));
		
		// Show Button
		StartCoroutine(startMenu());
	}
	IEnumerator startMenu()
	{
		// The 1.5 second wait outlasts the 1 second tweens, so the buttons appear once the images
		// have settled.
		yield return new WaitForSeconds(1.5f);
		btnStart.SetActive(true);
		btnMusic.SetActive(true);
		btnSound.SetActive(true);
	}
	void Update () 
	{
		if(Input.GetKeyDown(KeyCode.Escape))
		{
			if(MyAdvertisement.isAd())
				MyAdvertisement.ExitGame();
			else
				Application.Quit();
		}
	}
	/// <summary>
	/// A default is written only when its key is missing, so existing progress is never overwritten
	/// and repeated calls change nothing.
	/// </summary>
	void CheckInfo()
	{
		if(!PlayerPrefs.HasKey("player_level"))
			PlayerPrefs.SetInt("player_level",1);
		if(!PlayerPrefs.HasKey("level"))
			PlayerPrefs.SetInt("level",1);
		if(!PlayerPrefs.HasKey("hero_level"))
			PlayerPrefs.SetInt("hero_level",1);
		if(!PlayerPrefs.HasKey("exp"))
			PlayerPrefs.SetInt("exp",0);
		if(!PlayerPrefs.HasKey("coin"))
			PlayerPrefs.SetInt("coin",100);
		if(!PlayerPrefs.HasKey("dame1"))
			PlayerPrefs.SetInt("dame1",10);
		if(!PlayerPrefs.HasKey("dame2"))
			PlayerPrefs.SetInt("dame2",15);	
		if(!PlayerPrefs.HasKey("dame3"))
			PlayerPrefs.SetInt("dame3",20);	
		if(!PlayerPrefs.HasKey("dame4"))
			PlayerPrefs.SetInt("dame4",25);	
		if(!PlayerPrefs.HasKey("health1"))
			PlayerPrefs.SetInt("health1",300);
		if(!PlayerPrefs.HasKey("health2"))
			PlayerPrefs.SetInt("health2",150);
		if(!PlayerPrefs.HasKey("health3"))
			PlayerPrefs.SetInt("health3",500);
		if(!PlayerPrefs.HasKey("health4"))
			PlayerPrefs.SetInt("health4",250);
		if(!PlayerPrefs.HasKey("level_sol1"))
			PlayerPrefs.SetInt("level_sol1",0);
		if(!PlayerPrefs.HasKey("level_sol2"))
			PlayerPrefs.SetInt("level_sol2",0);
		if(!PlayerPrefs.HasKey("level_sol3"))
			PlayerPrefs.SetInt("level_sol3",0);
		if(!PlayerPrefs.HasKey("level_sol4"))
			PlayerPrefs.SetInt("level_sol4",0);
		if(!PlayerPrefs.HasKey("cost1"))
			PlayerPrefs.SetInt("cost1",100);
		if(!PlayerPrefs.HasKey("cost2"))
			PlayerPrefs.SetInt("cost2",150);
		if(!PlayerPrefs.HasKey("cost3"))
			PlayerPrefs.SetInt("cost3",200);
		if(!PlayerPrefs.HasKey("cost4"))
			PlayerPrefs.SetInt("cost4",250);
		
	}
	public void OnClickStart()
	{
		audio.PlayOneShot(btnClick);
		AutoFade.LoadLevel("Level",1,1,Color.black);
		iTween.PunchScale(btnStart,iTween.Hash("amount",new Vector3(0.5f,0.5f,0),"time",0.5f));
	}
	
	void CheckSound()
	{
		if(!PlayerPrefs.HasKey("music"))
			PlayerPrefs.SetInt("music",1);
		if(!PlayerPrefs.HasKey("sound"))
			PlayerPrefs.SetInt("sound",1);
		
		// The toggle is the inverse of the stored flag: music 1 leaves the toggle off and the
		// audio unmuted, while 0 turns the toggle on and mutes.
		if(PlayerPrefs.GetInt("music") == 1)
		{
			btnMusic.GetComponent<UIToggle>().value = false;
			audio.mute = false;
		}	
		else
		{
			btnMusic.GetComponent<UIToggle>().value = true;
			audio.mute = true;
		}
		
		if(PlayerPrefs.GetInt("sound") == 1)
		{
			btnSound.GetComponent<UIToggle>().value = false;
		}
		else
		{
			btnSound.GetComponent<UIToggle>().value = true;
		}
	}
	public void OnClickMusic()
	{
		// The toggle's current value is read, so an on toggle mutes and stores 0.
		if(btnMusic.GetComponent<UIToggle>().value)
		{
			audio.mute = true;
			PlayerPrefs.SetInt("music",0);
		}else
		{
			audio.mute = false;
			PlayerPrefs.SetInt("music",1);
		}
	}
	public void OnClickSound()
	{
		// Only the flag is stored here; no audio source is changed.
		if(btnSound.GetComponent<UIToggle>().value)
		{
			PlayerPrefs.SetInt("sound",0);
		}
		else
		{
			PlayerPrefs.SetInt("sound",1);
		}
	}
}
