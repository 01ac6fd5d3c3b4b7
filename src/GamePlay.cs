/*
 * Runs one battle scene. Start reads saved progress from PlayerPrefs, picks the map art, spawns
 * the hero beside its tower and starts repeating timers for the countdown clock, coin income,
 * skill cooldown and the level's enemy waves. Heroes and enemies are kept in two static lists,
 * each seeded with its tower. Every frame, Update checks coins, cooldown fills and upgrade stars
 * to switch buttons and dark overlays on or off. Click handlers spend coins on soldiers or cast
 * skills, and a cast locks all three skill buttons together. When the clock runs out it calls
 * lose, and the static win flag cancels every repeating timer.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class GamePlay : MonoBehaviour {
	// khai bao gameObject
	public GameObject Bg,topBar,botbar,
	lblMin,lblSec,lblCoin,
	lblNv1,lblNv2,lblNv3,lblNv4,
	lblLevelHero,
	progressNv1,progressNv2,progressNv3,progressNv4,
	progressSkill1,progressSkill2,progressSkill3,
	btnNv1,btnNv2,btnNv3,btnNv4,btnPause,
	btnSkill1,btnSkill2,btnSkill3;
	/// <summary>
	/// Dark overlays found by tag in Start. Numbers 1 to 4 cover the soldier buttons when a soldier
	/// costs more than the current coins. Numbers 5 to 7 cover the three skill buttons during the
	/// shared cooldown or while hero_level is too low.
	/// </summary>
	GameObject bgDark1,bgDark2, bgDark3,bgDark4,bgDark5,
	bgDark6,bgDark7;
	
	/// <summary>
	/// Prefabs for the skill effects, hero, soldiers, enemies and boss, plus the star sprites that
	/// show each soldier's upgrade level, the upgrade overlay and the lose effect.
	/// </summary>
	public GameObject fireSkill,iceSkill,thunderSkill,hero,enemy1,enemy2,enemy3,enemy4,boss,soldier1,soldier2,soldier3,soldier4,
	star1_1,star1_2,star1_3,star1_4,star1_5,star2_1,star2_2,star2_3,star2_4,star2_5,
	star3_1,star3_2,star3_3,star3_4,star3_5,star4_1,star4_2,star4_3,star4_4,star4_5,bgUpgrade,loseEff;
	
	/// <summary>
	/// Static, so the lists can be reached without a reference to this component; Start replaces
	/// both with new lists, so entries from an earlier battle are dropped.
	/// </summary>
	public static List<GameObject> listOfEnemy;// list cua enemy
	public static List<GameObject> listOfHero;//list cua hero
	
	/// <summary>
	/// The skill_enable flags mark a skill cast during its first second and are cleared by
	/// keepMoving; pause blocks clicks and freezes time through Pause; win makes Update stop every
	/// repeating timer.
	/// </summary>
	public static bool skill_enable1,skill_enable2,skill_enable3,pause,win;	
	/// <summary>
	/// timeOut is the remaining battle time in seconds, which TimeCountDown splits into min and
	/// sec; coinPlus is the per-second income chosen by CoinPlus.
	/// </summary>
	public static int timeOut,min, sec, coin, coinPlus;
	/// <summary>
	/// Seconds left in the cooldown shared by all three skills; a cast sets it to 11, and a skill
	/// can fire only when it is 0.
	/// </summary>
	int timeSkill;
	float posTowerHero, posTowerEnemy;
	
	/// <summary>
	/// Atlas pairs for the two background halves, chosen by CheckBG from the saved level.
	/// </summary>
	public UIAtlas at1_1,at1_2,at2_1,at2_2,at3_1,at3_2;
	public GameObject bg1,bg2;

	/// <summary>
	/// skillSound plays on each successful cast, btnClick on each soldier purchase.
	/// </summary>
	public AudioClip skillSound,btnClick;
	
	
	/// <summary>
	/// Order matters here: CoinPlus must set coinPlus before coinUp's first tick one second later.
	/// CheckInfo seeds the cost keys before the first Update reads them; a missing key reads as 0,
	/// which would make every soldier cost nothing.
	/// </summary>
	void Start(){
		
		// kiem tra background
		CheckBG ();
		// lay scale m ban dau
		transform.localScale = new Vector3(PlayerPrefs.GetFloat("scaleX"),PlayerPrefs.GetFloat("scaleY"),0);
		// khoi tao timeout
		timeOut=600;
		// khoi tao coin tu luu tru
		coin=PlayerPrefs.GetInt("coin");
		// tinh toan gia tri cong them tien
		CoinPlus();
		timeSkill=0;// thoi gian chuyen thanh bgDark5
		// timeCountDown
		InvokeRepeating("TimeCountDown",1f,1f);
		// timeCoinUp
		InvokeRepeating("coinUp",1f,1f);
	
		// tao đoi tuong cho 2 list
		listOfHero=new List<GameObject>();
		// goi phuong thuc them hero
		AddHero();
		// The hero tower goes in after the hero, so listOfHero holds the hero at index 0 and its
		// tower at index 1.
		listOfHero.Add(GameObject.FindGameObjectWithTag("tower_hero"));
		//add tower_hero tu scene
		listOfEnemy=new List<GameObject>();
		// The enemy tower is the first enemy entry, and it counts toward the cap checked in
		// AddEnemy1 to AddEnemy4.
		listOfEnemy.Add(GameObject.FindGameObjectWithTag("tower_enemy"));
		//add tower_enemy tu scene
		
		// tu dong them doi tuong enemy vao scene dua vao level hien tai
		AutoInsEnemy();
		
		// tim cac doi tuong theo tag
		bgDark1=GameObject.FindGameObjectWithTag("bg_dark1");
		bgDark2=GameObject.FindGameObjectWithTag("bg_dark2");
		bgDark3=GameObject.FindGameObjectWithTag("bg_dark3");
		bgDark4=GameObject.FindGameObjectWithTag("bg_dark4");
		bgDark5=GameObject.FindGameObjectWithTag("bg_dark5");
		bgDark6=GameObject.FindGameObjectWithTag("bg_dark6");
		bgDark7=GameObject.FindGameObjectWithTag("bg_dark7");
		// bgDark5 starts hidden so skill 1 is available at once; bgDark6 and bgDark7 stay shown
		// unless hero_level reaches 5 and 10.
		bgDark5.SetActive(false);
		// mo khoa cac nut skill theo hero level hien tai 
		if(PlayerPrefs.GetInt("hero_level")>=5){
			bgDark6.SetActive(false);
		}
		if(PlayerPrefs.GetInt("hero_level")>=10){
			bgDark7.SetActive(false);
		}
		//timeSkillCountDown
		InvokeRepeating("timeSkillCountDown",0, 1);
		
		// khoi tao cac trang thai
		skill_enable1=false;
		skill_enable2=false;
		skill_enable3=false;
		pause=false;
		win=false;
		
		//check info new 
		CheckInfo();
		//kiem tra sound
		CheckSound();
	}
	
	// ham kiem tra mở khoa BG
	void CheckBG(){
		// Levels 5 and below, including 0 when the key is missing, use map1; levels 6 to 10 use
		// map2 and levels above 10 use map3. Each branch swaps the atlas and sprite name of both
		// background halves.
		if(PlayerPrefs.GetInt("level")<=5){
			bg1.GetComponent<UISprite>().atlas=at1_1;
			bg1.GetComponent<UISprite>().spriteName="map1_1";
			bg2.GetComponent<UISprite>().atlas=at1_2;
			bg2.GetComponent<UISprite>().spriteName="map1_2";
		} else if(PlayerPrefs.GetInt("level")>5 && PlayerPrefs.GetInt("level")<=10){
			bg1.GetComponent<UISprite>().atlas=at2_1;
			bg1.GetComponent<UISprite>().spriteName="map2_1";
			bg2.GetComponent<UISprite>().atlas=at2_2;
			bg2.GetComponent<UISprite>().spriteName="map2_2";
		} else if(PlayerPrefs.GetInt("level")>10){
			bg1.GetComponent<UISprite>().atlas=at3_1;
			bg1.GetComponent<UISprite>().spriteName="map3_1";
			bg2.GetComponent<UISprite>().atlas=at3_2;
			bg2.GetComponent<UISprite>().spriteName="map3_2";
		}
		
	}
	
	//kiem tra sound
	void CheckSound(){
		// Only a stored value of 1 unmutes; any other value, including a missing key read as 0,
		// mutes this object's AudioSource.
		if(PlayerPrefs.GetInt("sound")==1){
			audio.mute=false;
		} else {
			audio.mute=true;
		}
	}
	
	// tinh toan so coin tang theo ban dong
	void CoinPlus(){
		// Income grows by 2 per level: level 1 gives 11 coins a second, level 3 gives 9+3*2=15 and
		// level 15 gives 39. A level outside 1 to 15 never matches, so the static coinPlus keeps
		// whatever value it last held.
		for(int i=1;i<=15;i++){
			if(i==PlayerPrefs.GetInt("level")){
				coinPlus=(9+i*2);
				break;
			}
		}
	}
	
	//khoi tao herp
	void AddHero(){
		// Spawns the hero a fixed distance right of the hero tower, with its height scaled from
		// the prefab's y. After parenting to Bg the prefab's local scale is applied again, because
		// setting transform.parent keeps the world scale, not the local one.
		GameObject ins=Instantiate(hero,new Vector3(GameObject.FindGameObjectWithTag("tower_hero").transform.position.x+0.33333334f,hero.transform.position.y*0.004166667f,0),hero.transform.rotation)as GameObject;
		ins.transform.parent=Bg.transform;
		ins.transform.localScale=hero.transform.localScale;
		// them hero vao list
		listOfHero.Add(ins);
	}
	//khoi tao solider1
	IEnumerator AddSol1(){
		// The soldier appears one second after purchase, while the click handler deducts the coins
		// at once.
		yield return new WaitForSeconds(1);
		// Soldiers spawn a fixed distance left of the hero tower, while the hero spawns to its
		// right.
		GameObject ins=Instantiate(soldier1,new Vector3(GameObject.FindGameObjectWithTag("tower_hero").transform.position.x-0.4166667f,soldier1.transform.position.y*0.004166667f,0),soldier1.transform.rotation)as GameObject;
		ins.transform.parent=Bg.transform;
		ins.transform.localScale=soldier1.transform.localScale;
		// them hero vao list
		listOfHero.Add(ins);
	}
	//khoi tao soldier2
	IEnumerator AddSol2(){
		yield return new WaitForSeconds(1);
		GameObject ins=Instantiate(soldier2,new Vector3(GameObject.FindGameObjectWithTag("tower_hero").transform.position.x-0.4166667f,soldier2.transform.position.y*0.004166667f,0),soldier2.transform.rotation)as GameObject;
		ins.transform.parent=Bg.transform;
		ins.transform.localScale=soldier2.transform.localScale;
		// them soldier2 vao list
		listOfHero.Add(ins);
	}
	//khoi tao soldier3 
	IEnumerator AddSol3(){
		yield return new WaitForSeconds(1);
		GameObject ins=Instantiate(soldier3,new Vector3(GameObject.FindGameObjectWithTag("tower_hero").transform.position.x-0.4166667f,soldier3.transform.position.y*0.004166667f,0),soldier3.transform.rotation)as GameObject;
		ins.transform.parent=Bg.transform;
		ins.transform.localScale=soldier3.transform.localScale;
		listOfHero.Add(ins);
	}
	//khoi tao soldier4
	IEnumerator AddSol4(){
		yield return new WaitForSeconds(1);
		GameObject ins=Instantiate(soldier4,new Vector3(GameObject.FindGameObjectWithTag("tower_hero").transform.position.x-0.4166667f,soldier4.transform.position.y*0.004166667f,0),soldier4.transform.rotation)as GameObject;
		ins.transform.parent=Bg.transform;
		ins.transform.localScale=soldier4.transform.localScale;
		// them soldier4 vao list
		listOfHero.Add(ins);
	}
	
	//khoi tao boss
	void AddBoss(){
		// The boss is added without the count check that guards the other enemies.
		GameObject ins=Instantiate(boss,new Vector3(GameObject.FindGameObjectWithTag("tower_enemy").transform.position.x+0.4166667f,boss.transform.position.y*0.004166667f,0),boss.transform.rotation)as GameObject;
		ins.transform.parent=Bg.transform;
		ins.transform.localScale=boss.transform.localScale;
		listOfEnemy.Add(ins);
	}
	
	//khoi tao enemy1
	void AddEnemy1(){
		// Spawns only while listOfEnemy holds 15 or fewer entries, tower included, so a spawn can
		// take it to 16 at most. A tick that finds the list over the cap is skipped, not queued.
		if(listOfEnemy.Count<=15){
			GameObject ins=Instantiate(enemy1,new Vector3(GameObject.FindGameObjectWithTag("tower_enemy").transform.position.x+0.4166667f,enemy1.transform.position.y*0.004166667f,0),enemy1.transform.rotation)as GameObject;
			ins.transform.parent=Bg.transform;
			ins.transform.localScale=enemy1.transform.localScale;
			listOfEnemy.Add(ins);
		}
	}
	//khoi tao enemy2
	void AddEnemy2(){
		if(listOfEnemy.Count<=15){
			GameObject ins=Instantiate(enemy2,new Vector3(GameObject.FindGameObjectWithTag("tower_enemy").transform.position.x+0.4166667f,enemy2.transform.position.y*0.004166667f,0),enemy2.transform.rotation)as GameObject;
			ins.transform.parent=Bg.transform;
			ins.transform.localScale=enemy2.transform.localScale;
			listOfEnemy.Add(ins);
		}
	}
	//khoi tao enemy3
	void AddEnemy3(){
		if(listOfEnemy.Count<=15){
			GameObject ins=Instantiate(enemy3,new Vector3(GameObject.FindGameObjectWithTag("tower_enemy").transform.position.x+0.4166667f,enemy3.transform.position.y*0.004166667f,0),enemy3.transform.rotation)as GameObject;
			ins.transform.parent=Bg.transform;
			ins.transform.localScale=enemy3.transform.localScale;
			listOfEnemy.Add(ins);
		}
	}
	//khoi tao enemy4
	void AddEnemy4(){
		if(listOfEnemy.Count<=15){
			GameObject ins=Instantiate(enemy4,new Vector3(GameObject.FindGameObjectWithTag("tower_enemy").transform.position.x+0.4166667f,enemy4.transform.position.y*0.004166667f,0),enemy4.transform.rotation)as GameObject;
			ins.transform.parent=Bg.transform;
			ins.transform.localScale=enemy4.transform.localScale;
			listOfEnemy.Add(ins);
		}
	}
	
	// them doi tuong enemy
	IEnumerator InsEnemy1(){ // level1
		// Each enemy type gets two overlapping InvokeRepeating schedules, given as first delay
		// then repeat interval in seconds: here enemy1 comes at 0, 40, 80 s and also at 30, 60, 90
		// s. The boss comes once after the wait below. All of these run on scaled time, so they
		// halt while Time.timeScale is 0.
		InvokeRepeating("AddEnemy1",0,40);
		InvokeRepeating("AddEnemy1",30,30);
		InvokeRepeating("AddEnemy2",60,50);
		InvokeRepeating("AddEnemy2",90,40);
		InvokeRepeating("AddEnemy3",152,40);
		InvokeRepeating("AddEnemy3",202,30);
		InvokeRepeating("AddEnemy4",230,45);
		yield return new WaitForSeconds (220);
		AddBoss();
	}
	IEnumerator InsEnemy2(){ // level2
		// From level 2 on the wave intervals and the boss wait shrink: here enemy1 repeats every
		// 39 and 29 s, and the boss comes at 210 s, 10 s sooner than on level 1.
		InvokeRepeating("AddEnemy1",0,39);
		InvokeRepeating("AddEnemy1",30,29);
		InvokeRepeating("AddEnemy2",60,50);
		InvokeRepeating("AddEnemy2",90,40);
		InvokeRepeating("AddEnemy3",152,39);
		InvokeRepeating("AddEnemy3",202,29);
		InvokeRepeating("AddEnemy4",230,45);
		yield return new WaitForSeconds (210);
		AddBoss();
	}
	IEnumerator InsEnemy3(){ // level3
		InvokeRepeating("AddEnemy1",0,38);
		InvokeRepeating("AddEnemy1",30,28);
		InvokeRepeating("AddEnemy2",60,50);
		InvokeRepeating("AddEnemy2",90,40);
		InvokeRepeating("AddEnemy3",152,38);
		InvokeRepeating("AddEnemy3",202,28);
		InvokeRepeating("AddEnemy4",230,45);
		yield return new WaitForSeconds (200);
		AddBoss();
	}
	IEnumerator InsEnemy4(){ // level4
		InvokeRepeating("AddEnemy1",0,37);
		InvokeRepeating("AddEnemy1",30,27);
		InvokeRepeating("AddEnemy2",60,50);
		InvokeRepeating("AddEnemy2",90,40);
		InvokeRepeating("AddEnemy3",152,37);
		InvokeRepeating("AddEnemy3",202,27);
		InvokeRepeating("AddEnemy4",230,45);
		yield return new WaitForSeconds (190);
		AddBoss();
	}
	IEnumerator InsEnemy5(){ // level5
		InvokeRepeating("AddEnemy1",0,36);
		InvokeRepeating("AddEnemy1",30,26);
		InvokeRepeating("AddEnemy2",60,50);
		InvokeRepeating("AddEnemy2",90,40);
		InvokeRepeating("AddEnemy3",152,36);
		InvokeRepeating("AddEnemy3",202,26);
		InvokeRepeating("AddEnemy4",230,45);
		yield return new WaitForSeconds (180);
		AddBoss();
	}
	IEnumerator InsEnemy6(){ // level6
		InvokeRepeating("AddEnemy1",0,35);
		InvokeRepeating("AddEnemy1",30,25);
		InvokeRepeating("AddEnemy2",60,50);
		InvokeRepeating("AddEnemy2",90,45);
		InvokeRepeating("AddEnemy3",152,35);
		InvokeRepeating("AddEnemy3",202,25);
		InvokeRepeating("AddEnemy4",230,45);
		yield return new WaitForSeconds (170);
		AddBoss();
	}
	IEnumerator InsEnemy7(){ // level7
		InvokeRepeating("AddEnemy1",0,34);
		InvokeRepeating("AddEnemy1",30,24);
		InvokeRepeating("AddEnemy2",60,50);
		InvokeRepeating("AddEnemy2",90,45);
		InvokeRepeating("AddEnemy3",152,34);
		InvokeRepeating("AddEnemy3",202,24);
		InvokeRepeating("AddEnemy4",230,45);
		yield return new WaitForSeconds (160);
		AddBoss();
	}
	IEnumerator InsEnemy8(){ // level8
		InvokeRepeating("AddEnemy1",0,33);
		InvokeRepeating("AddEnemy1",30,23);
		InvokeRepeating("AddEnemy2",60,50);
		InvokeRepeating("AddEnemy2",90,40);
		InvokeRepeating("AddEnemy3",152,33);
		InvokeRepeating("AddEnemy3",202,23);
		InvokeRepeating("AddEnemy4",230,45);
		yield return new WaitForSeconds (150);
		AddBoss();
	}
	IEnumerator InsEnemy9(){ // level9
		InvokeRepeating("AddEnemy1",0,32);
		InvokeRepeating("AddEnemy1",30,22);
		InvokeRepeating("AddEnemy2",60,50);
		InvokeRepeating("AddEnemy2",90,40);
		InvokeRepeating("AddEnemy3",152,32);
		InvokeRepeating("AddEnemy3",202,22);
		InvokeRepeating("AddEnemy4",230,45);
		yield return new WaitForSeconds (140);
		AddBoss();
	}
	IEnumerator InsEnemy10(){ // level10
		InvokeRepeating("AddEnemy1",0,31);
		InvokeRepeating("AddEnemy1",30,21);
		InvokeRepeating("AddEnemy2",60,50);
		InvokeRepeating("AddEnemy2",90,35);
		InvokeRepeating("AddEnemy3",152,31);
		InvokeRepeating("AddEnemy3",202,21);
		InvokeRepeating("AddEnemy4",230,45);
		yield return new WaitForSeconds (130);
		AddBoss();
	}
	IEnumerator InsEnemy11(){ // level11
		InvokeRepeating("AddEnemy1",0,30);
		InvokeRepeating("AddEnemy1",30,20);
		InvokeRepeating("AddEnemy2",60,50);
		InvokeRepeating("AddEnemy2",90,35);
		InvokeRepeating("AddEnemy3",152,30);
		InvokeRepeating("AddEnemy3",202,20);
		InvokeRepeating("AddEnemy4",230,40);
		yield return new WaitForSeconds (120);
		AddBoss();
	}
	IEnumerator InsEnemy12(){ // level12
		InvokeRepeating("AddEnemy1",0,29);
		InvokeRepeating("AddEnemy1",30,19);
		InvokeRepeating("AddEnemy2",60,35);
		InvokeRepeating("AddEnemy2",90,30);
		InvokeRepeating("AddEnemy3",152,29);
		InvokeRepeating("AddEnemy3",202,19);
		// Enemy4 starts at 232 s here, rather than at 230 s as on the other levels.
		InvokeRepeating("AddEnemy4",232,40);
		yield return new WaitForSeconds (110);
		AddBoss();
	}
	IEnumerator InsEnemy13(){ // level13
		InvokeRepeating("AddEnemy1",0,28);
		InvokeRepeating("AddEnemy1",30,18);
		InvokeRepeating("AddEnemy2",60,35);
		InvokeRepeating("AddEnemy2",90,30);
		InvokeRepeating("AddEnemy3",152,28);
		InvokeRepeating("AddEnemy3",202,18);
		InvokeRepeating("AddEnemy4",230,40);
		yield return new WaitForSeconds (100);
		AddBoss();
	}
	IEnumerator InsEnemy14(){ // level14
		InvokeRepeating("AddEnemy1",0,27);
		InvokeRepeating("AddEnemy1",30,17);
		InvokeRepeating("AddEnemy2",60,45);
		InvokeRepeating("AddEnemy2",90,30);
		InvokeRepeating("AddEnemy3",152,27);
		InvokeRepeating("AddEnemy3",202,17);
		InvokeRepeating("AddEnemy4",230,35);
		yield return new WaitForSeconds (90);
		AddBoss();
	}
	IEnumerator InsEnemy15(){ // level15
		InvokeRepeating("AddEnemy1",0,26);
		InvokeRepeating("AddEnemy1",30,16);
		InvokeRepeating("AddEnemy2",60,35);
		InvokeRepeating("AddEnemy2",90,25);
		InvokeRepeating("AddEnemy3",152,26);
		InvokeRepeating("AddEnemy3",202,16);
		InvokeRepeating("AddEnemy4",230,32);
		// Level 15 keeps level 14's 90 s boss wait but shortens every wave interval.
		yield return new WaitForSeconds (90);
		AddBoss();
	}
	
	
	// tu dong them doi tuong enemy vao scene dua vao level hien tai
	void AutoInsEnemy(){
		// Only levels 1 to 15 start a wave coroutine; any other saved level leaves the battle with
		// only the enemy tower.
		switch(PlayerPrefs.GetInt("level")){
		case 1: StartCoroutine(InsEnemy1());break;
		case 2: StartCoroutine(InsEnemy2());break;
		case 3: StartCoroutine(InsEnemy3());break;
		case 4: StartCoroutine(InsEnemy4());break;
		case 5: StartCoroutine(InsEnemy5());break;
		case 6: StartCoroutine(InsEnemy6());break;
		case 7: StartCoroutine(InsEnemy7());break;
		case 8: StartCoroutine(InsEnemy8());break;
		case 9: StartCoroutine(InsEnemy9());break;
		case 10: StartCoroutine(InsEnemy10());break;
		case 11: StartCoroutine(InsEnemy11());break;
		case 12: StartCoroutine(InsEnemy12());break;
		case 13: StartCoroutine(InsEnemy13());break;
		case 14: StartCoroutine(InsEnemy14());break;
		case 15: StartCoroutine(InsEnemy15());break;
		}
	}
	
	// kiem tra thong tin ban dau  tao bien load luu tru
	void CheckInfo(){
		// Each default is written only when its key is missing, so upgraded damage, health, level
		// and cost values from earlier sessions are kept. This class seeds the damage and health
		// keys but never reads them.
		if(!PlayerPrefs.HasKey("dame1")){
			PlayerPrefs.SetInt("dame1",10);
		} if(!PlayerPrefs.HasKey("dame2")){
			PlayerPrefs.SetInt("dame2",15);
		} if(!PlayerPrefs.HasKey("dame3")){
			PlayerPrefs.SetInt("dame3",20);
		} if(!PlayerPrefs.HasKey("dame4")){
			PlayerPrefs.SetInt("dame4",25);
		} if(!PlayerPrefs.HasKey("health1")){
			PlayerPrefs.SetInt("health1",100);
		} if(!PlayerPrefs.HasKey("health2")){
			PlayerPrefs.SetInt("health2",150);
		} if(!PlayerPrefs.HasKey("health3")){
			PlayerPrefs.SetInt("health3",200);
		} if(!PlayerPrefs.HasKey("health4")){
			PlayerPrefs.SetInt("health4",250);
		}
		if(!PlayerPrefs.HasKey("level_sol1")){
			PlayerPrefs.SetInt("level_sol1",0);
		}if(!PlayerPrefs.HasKey("level_sol2")){
			PlayerPrefs.SetInt("level_sol2",0);
		}if(!PlayerPrefs.HasKey("level_sol3")){
			PlayerPrefs.SetInt("level_sol3",0);
		}if(!PlayerPrefs.HasKey("level_sol4")){
			PlayerPrefs.SetInt("level_sol4",0);
		}
		if(!PlayerPrefs.HasKey("cost1")){
			PlayerPrefs.SetInt("cost1",100);
		}if(!PlayerPrefs.HasKey("cost2")){
			PlayerPrefs.SetInt("cost2",150);
		}if(!PlayerPrefs.HasKey("cost3")){
			PlayerPrefs.SetInt("cost3",200);
		}if(!PlayerPrefs.HasKey("cost4")){
			PlayerPrefs.SetInt("cost4",250);
		}
	}
	
	// mo khoa star theo so luong nang cap
	void CheckStarSol(){
		// A soldier upgrade level from 0 to 5 lights that many of its five stars; for example, a
		// level_sol1 of 3 shows star1_1 to star1_3. A value outside 0 to 5 matches no case and
		// leaves the stars as they were. Update calls this every frame.
		switch(PlayerPrefs.GetInt("level_sol1")){
		case 0:star1_1.SetActive(false);star1_2.SetActive(false);star1_3.SetActive(false);star1_4.SetActive(false);star1_5.SetActive(false);break;
		case 1:star1_1.SetActive(true);star1_2.SetActive(false);star1_3.SetActive(false);star1_4.SetActive(false);star1_5.SetActive(false);break;
		case 2:star1_1.SetActive(true);star1_2.SetActive(true);star1_3.SetActive(false);star1_4.SetActive(false);star1_5.SetActive(false);break;
		case 3:star1_1.SetActive(true);star1_2.SetActive(true);star1_3.SetActive(true);star1_4.SetActive(false);star1_5.SetActive(false);break;
		case 4:star1_1.SetActive(true);star1_2.SetActive(true);star1_3.SetActive(true);star1_4.SetActive(true);star1_5.SetActive(false);break;
		case 5:star1_1.SetActive(true);star1_2.SetActive(true);star1_3.SetActive(true);star1_4.SetActive(true);star1_5.SetActive(true);break;
		}
		switch(PlayerPrefs.GetInt("level_sol2")){
		case 0:star2_1.SetActive(false);star2_2.SetActive(false);star2_3.SetActive(false);star2_4.SetActive(false);star2_5.SetActive(false);break;
		case 1:star2_1.SetActive(true);star2_2.SetActive(false);star2_3.SetActive(false);star2_4.SetActive(false);star2_5.SetActive(false);break;
		case 2:star2_1.SetActive(true);star2_2.SetActive(true);star2_3.SetActive(false);star2_4.SetActive(false);star2_5.SetActive(false);break;
		case 3:star2_1.SetActive(true);star2_2.SetActive(true);star2_3.SetActive(true);star2_4.SetActive(false);star2_5.SetActive(false);break;
		case 4:star2_1.SetActive(true);star2_2.SetActive(true);star2_3.SetActive(true);star2_4.SetActive(true);star2_5.SetActive(false);break;
		case 5:star2_1.SetActive(true);star2_2.SetActive(true);star2_3.SetActive(true);star2_4.SetActive(true);star2_5.SetActive(true);break;
		}
		switch(PlayerPrefs.GetInt("level_sol3")){
		case 0:star3_1.SetActive(false);star3_2.SetActive(false);star3_3.SetActive(false);star3_4.SetActive(false);star3_5.SetActive(false);break;
		case 1:star3_1.SetActive(true);star3_2.SetActive(false);star3_3.SetActive(false);star3_4.SetActive(false);star3_5.SetActive(false);break;
		case 2:star3_1.SetActive(true);star3_2.SetActive(true);star3_3.SetActive(false);star3_4.SetActive(false);star3_5.SetActive(false);break;
		case 3:star3_1.SetActive(true);star3_2.SetActive(true);star3_3.SetActive(true);star3_4.SetActive(false);star3_5.SetActive(false);break;
		case 4:star3_1.SetActive(true);star3_2.SetActive(true);star3_3.SetActive(true);star3_4.SetActive(true);star3_5.SetActive(false);break;
		case 5:star3_1.SetActive(true);star3_2.SetActive(true);star3_3.SetActive(true);star3_4.SetActive(true);star3_5.SetActive(true);break;
		}
		switch(PlayerPrefs.GetInt("level_sol4")){
		case 0:star4_1.SetActive(false);star4_2.SetActive(false);star4_3.SetActive(false);star4_4.SetActive(false);star4_5.SetActive(false);break;
		case 1:star4_1.SetActive(true);star4_2.SetActive(false);star4_3.SetActive(false);star4_4.SetActive(false);star4_5.SetActive(false);break;
		case 2:star4_1.SetActive(true);star4_2.SetActive(true);star4_3.SetActive(false);star4_4.SetActive(false);star4_5.SetActive(false);break;
		case 3:star4_1.SetActive(true);star4_2.SetActive(true);star4_3.SetActive(true);star4_4.SetActive(false);star4_5.SetActive(false);break;
		case 4:star4_1.SetActive(true);star4_2.SetActive(true);star4_3.SetActive(true);star4_4.SetActive(true);star4_5.SetActive(false);break;
		case 5:star4_1.SetActive(true);star4_2.SetActive(true);star4_3.SetActive(true);star4_4.SetActive(true);star4_5.SetActive(true);break;
		}
	}
	
	// ham cong so coin
	void coinUp(){
		// Runs every second. The total is saved to PlayerPrefs on each tick, so coins earned in
		// battle are kept even if the scene is left early.
		coin+=coinPlus;
		lblCoin.GetComponent<UILabel>().text=coin.ToString();
		PlayerPrefs.SetInt("coin",coin);
	}
	
	// kiem tra va dieu chinh bat tat cac btn va darkbg
	void checkCoin(){
		// A soldier button is usable only when its cost is affordable and its progress sprite has
		// drained to a fill of 0. For example, a cost1 of 100 with 90 coins keeps bgDark1 shown
		// and the button disabled.
		if(PlayerPrefs.GetInt("cost1")<=coin){
			bgDark1.SetActive(false);
			if(progressNv1.GetComponent<UISprite>().fillAmount==0){
				btnNv1.GetComponent<UIButton>().enabled=true;
			}else{
				btnNv1.GetComponent<UIButton>().enabled=false;
			}
		}else{
			bgDark1.SetActive(true);
			btnNv1.GetComponent<UIButton>().enabled=false;
		}
		if(PlayerPrefs.GetInt("cost2")<=coin){
			bgDark2.SetActive(false);
			btnNv2.GetComponent<UIButton>().enabled=true;
			if(progressNv2.GetComponent<UISprite>().fillAmount==0){
				btnNv2.GetComponent<UIButton>().enabled=true;
			}else{
				btnNv2.GetComponent<UIButton>().enabled=false;
			}
		}else{
			bgDark2.SetActive(true);
			btnNv2.GetComponent<UIButton>().enabled=false;
		}
		if(PlayerPrefs.GetInt("cost3")<=coin){
			bgDark3.SetActive(false);
			btnNv3.GetComponent<UIButton>().enabled=true;
			if(progressNv3.GetComponent<UISprite>().fillAmount==0){
				btnNv3.GetComponent<UIButton>().enabled=true;
			}else{
				btnNv3.GetComponent<UIButton>().enabled=false;
			}
		}else{
			bgDark3.SetActive(true);
			btnNv3.GetComponent<UIButton>().enabled=false;
		}
		if(PlayerPrefs.GetInt("cost4")<=coin){
			bgDark4.SetActive(false);
			btnNv4.GetComponent<UIButton>().enabled=true;
			if(progressNv4.GetComponent<UISprite>().fillAmount==0){
				btnNv4.GetComponent<UIButton>().enabled=true;
			}else{
				btnNv4.GetComponent<UIButton>().enabled=false;
			}
		}else{
			bgDark4.SetActive(true);
			btnNv4.GetComponent<UIButton>().enabled=false;
		}
	}
	
	//kiem tra va tat bat btn skill
	void checkSkill(){
		// A fill above 0 means the skill's cooldown sprite is still showing, so the button stays
		// disabled until the fill reaches 0.
		if(progressSkill1.GetComponent<UISprite>().fillAmount>0){
			 btnSkill1.GetComponent<UIButton>().enabled=false;
		}else{
			btnSkill1.GetComponent<UIButton>().enabled=true;
		}
		if(progressSkill2.GetComponent<UISprite>().fillAmount>0){
			 btnSkill2.GetComponent<UIButton>().enabled=false;
		}else{
			btnSkill2.GetComponent<UIButton>().enabled=true;
		}
		if(progressSkill3.GetComponent<UISprite>().fillAmount>0){
			 btnSkill3.GetComponent<UIButton>().enabled=false;
		}else{
			btnSkill3.GetComponent<UIButton>().enabled=true;
		}
	}
	
	// onlick cua cac nut nang cap
	public void OnClickNv1(){
		// Clicks are ignored while paused. Otherwise the cost is deducted now, the soldier appears
		// a second later through AddSol1, and the fill of 1 keeps the button disabled in checkCoin
		// until it drains back to 0.
		if(!pause){
			audio.PlayOneShot(btnClick);
			StartCoroutine(AddSol1());	// tao doi tuong sol1
			coin-=PlayerPrefs.GetInt("cost1");//tru coin nang cap
			lblCoin.GetComponent<UILabel>().text=coin.ToString();//chinh sua hien thi
			progressNv1.GetComponent<UISprite>().fillAmount=1;//progress tu full-0
			btnNv1.GetComponent<UIButton>().enabled=false;//tat btn nang cap
		}
	}
	public void OnClickNv2(){
		if(!pause){
			audio.PlayOneShot(btnClick);
			StartCoroutine(AddSol2());	// tao doi tuong sol2
			coin-=PlayerPrefs.GetInt("cost2");//tru coin nang cap
			lblCoin.GetComponent<UILabel>().text=coin.ToString();//chinh sua hien thi
			progressNv2.GetComponent<UISprite>().fillAmount=1;//progress tu full-0
			btnNv2.GetComponent<UIButton>().enabled=false;//tat btn nang cap
		}
	}
	public void OnClickNv3(){
		if(!pause){
			audio.PlayOneShot(btnClick);
			StartCoroutine(AddSol3());	// tao doi tuong sol3
			coin-=PlayerPrefs.GetInt("cost3");//tru coin nang cap
			lblCoin.GetComponent<UILabel>().text=coin.ToString();//chinh sua hien thi
			progressNv3.GetComponent<UISprite>().fillAmount=1;//progress tu full-0
			btnNv3.GetComponent<UIButton>().enabled=false;//tat btn nang cap
		}
	}
	public void OnClickNv4(){
		if(!pause){
			audio.PlayOneShot(btnClick);
			StartCoroutine(AddSol4());	// tao doi tuong sol4
			coin-=PlayerPrefs.GetInt("cost4");//tru coin nang cap
			lblCoin.GetComponent<UILabel>().text=coin.ToString();//chinh sua hien thi
			progressNv4.GetComponent<UISprite>().fillAmount=1;//progress tu full-0
			btnNv4.GetComponent<UIButton>().enabled=false;//tat btn nang cap
		}
	}
	
	// ham thay doi pro skill
	void timeSkillCountDown(){
		// Counts the shared cooldown down once per second; the tick that finds it at 0 restores
		// the overlays for the current hero_level. After a cast sets 11, the immediate tick makes
		// it 10, it reaches 0 ten ticks later and the next tick unlocks the buttons. A hero_level
		// below 1 matches no branch and changes nothing.
		if(timeSkill>0){
			timeSkill--;
		}else{
			if(PlayerPrefs.GetInt("hero_level")>=1 && PlayerPrefs.GetInt("hero_level")<5 ){
				bgDark5.SetActive(false);
				bgDark6.SetActive(true);
				bgDark7.SetActive(true);
			}else if(PlayerPrefs.GetInt("hero_level")>=5 && PlayerPrefs.GetInt("hero_level")<10){
				bgDark5.SetActive(false);
				bgDark6.SetActive(false);
				bgDark7.SetActive(true);
			}else if(PlayerPrefs.GetInt("hero_level")>=10 ){
				bgDark5.SetActive(false);
				bgDark6.SetActive(false);
				bgDark7.SetActive(false);
			}
		}
	}
	// onclick skil
	public void OnClickSkill1(){
		// Requires no cast in progress, the shared cooldown at 0, Hero_Controller.status true and
		// no pause. All three overlays are shown, so every skill locks, not just this one.
		if(!skill_enable1 && timeSkill==0 && Hero_Controller.status && !pause){
			audio.PlayOneShot(skillSound);
			bgDark5.SetActive(true);
			bgDark6.SetActive(true);
			bgDark7.SetActive(true);
			// Cancelling before invoking again restarts the one-second ticks at the moment of the
			// cast, so the 11-second count starts from the click and not from some point inside
			// the running cycle.
			CancelInvoke("timeSkillCountDown");
			timeSkill=11;
			InvokeRepeating("timeSkillCountDown",0, 1);
			skill_enable1=true;
			// The fire effect is placed a fixed distance from the hero on the side it faces, at y
			// 0.
			if(Hero_Controller.moveForward){
				skill1(new Vector3(GameObject.FindGameObjectWithTag("hero").transform.position.x+1.2500001f,0,0));
			}else{
				skill1(new Vector3(GameObject.FindGameObjectWithTag("hero").transform.position.x-1.2500001f,0,0));
			}
			progressSkill1.GetComponent<UISprite>().fillAmount=1;
			// Setting speed to 0 and trig to skill holds the hero in place; keepMoving restores
			// movement one second later.
			Hero_Controller.speed=0;
			Hero_Controller.trig="skill";
			StartCoroutine(keepMoving());
		}
	}
	public void OnClickSkill2(){
		// Works like skill 1 but also needs hero_level 5 or more. The ice effect is centred on the
		// hero at a fixed height, and skill2 sets its facing through its x scale.
		if(!skill_enable2 && timeSkill==0 && PlayerPrefs.GetInt("hero_level")>=5 && Hero_Controller.status && !pause){
			Hero_Controller.trig="skill";
			audio.PlayOneShot(skillSound);
			bgDark5.SetActive(true);
			bgDark6.SetActive(true);
			bgDark7.SetActive(true);
			CancelInvoke("timeSkillCountDown");
			timeSkill=11;
			InvokeRepeating("timeSkillCountDown",0, 1);
			skill_enable2=true;
			skill2(new Vector3(GameObject.FindGameObjectWithTag("hero").transform.position.x,0.8333334f,0f));
			progressSkill2.GetComponent<UISprite>().fillAmount=1;
			Hero_Controller.speed=0;
			StartCoroutine(keepMoving());
		}
	}
	public void OnClickSkill3(){
		// Needs hero_level 10 or more; the thunder effect goes a fixed distance from the hero on
		// the side it faces, at a fixed height.
		if(!skill_enable3 && timeSkill==0 && PlayerPrefs.GetInt("hero_level")>=10 && Hero_Controller.status && !pause){
			audio.PlayOneShot(skillSound);
			bgDark5.SetActive(true);
			bgDark6.SetActive(true);
			bgDark7.SetActive(true);
			CancelInvoke("timeSkillCountDown");
			timeSkill=11;
			InvokeRepeating("timeSkillCountDown",0, 1);
			skill_enable3=true;
			if(Hero_Controller.moveForward){
				skill3(new Vector3(GameObject.FindGameObjectWithTag("hero").transform.position.x+1.2500001f,0.4166667f,0f));
			}else{
				skill3(new Vector3(GameObject.FindGameObjectWithTag("hero").transform.position.x-1.2500001f,0.4166667f,0f));
			}
			progressSkill3.GetComponent<UISprite>().fillAmount=1;
			Hero_Controller.speed=0;
			Hero_Controller.trig="skill";
			StartCoroutine(keepMoving());
		}
	}
	
	// cho phep di chuyển sau đánh skill
	IEnumerator keepMoving(){
		// After one second of scaled time the hero returns to idle and all three cast flags clear.
		// Speed comes back only if Hero_Controller.status is still true. What blocks a second cast
		// is the shared timeSkill cooldown, not these flags.
		yield return new WaitForSeconds(1.0f);
		Hero_Controller.trig="idle";
		skill_enable1=false;
		skill_enable2=false;
		skill_enable3=false;
		if(Hero_Controller.status){
			Hero_Controller.speed=0.18f;
		}else{
			Hero_Controller.speed=0;
		}
	}
	
	//khoi tao doi tuong skill fire
	void skill1(Vector3 pos){
		// Each skill effect is parented to Bg, so it moves with the map, and is destroyed 10
		// seconds after it spawns.
		GameObject ins=Instantiate(fireSkill,pos,fireSkill.transform.rotation)as GameObject;
		ins.transform.parent=Bg.transform;
		ins.transform.localScale=fireSkill.transform.localScale;
		Destroy(ins,10);
	}
	//khoi tao doi tuong skill ice
	void skill2(Vector3 pos){
		GameObject ins=Instantiate(iceSkill,pos,fireSkill.transform.rotation)as GameObject;
		ins.transform.parent=Bg.transform;
		// The ice effect's local scale is set outright instead of copied from the prefab, with x
		// flipped to -1 when the hero faces backward.
		if(Hero_Controller.moveForward){
			ins.transform.localScale=new Vector3(1,1,1);
		}else{
			ins.transform.localScale=new Vector3(-1,1,1);
		}
		Destroy(ins,10);
	}
	//khoi tao doi tuong skill thunder
	void skill3(Vector3 pos){
		GameObject ins=Instantiate(thunderSkill,pos,fireSkill.transform.rotation)as GameObject;
		ins.transform.parent=Bg.transform;
		ins.transform.localScale=thunderSkill.transform.localScale;
		Destroy(ins,10);
	}
	//Pause
	IEnumerator Pause(){
		// Setting pause first blocks soldier clicks, skill clicks and the pause button at once.
		// The scroll panel is sent back and stops scrolling while the upgrade overlay is shown.
		pause=true;
		GameObject.FindGameObjectWithTag("scroll").GetComponent<UIPanel>().depth=0;
		GameObject.FindGameObjectWithTag("scroll").GetComponent<UIScrollView>().enabled=false;
		//khoi tao background den mo phat sang lam noi dung upgrade xuat hien
		GameObject bgUp=Instantiate(bgUpgrade,new Vector3(-0.16666667f,0,0),bgUpgrade.transform.rotation)as GameObject;
		bgUp.transform.parent=Bg.transform;
		bgUp.transform.localScale=bgUpgrade.transform.localScale;
		//set 2 btn upgrade ra ~2 button khac ngay phia trc
		Bg.transform.GetChild(0).GetComponentInChildren<UISprite>().depth=1500;
		Bg.transform.GetChild(1).GetComponentInChildren<UISprite>().depth=1500;
		//dung trustate 0.2s roi dung time
		yield return new WaitForSeconds(0.2f);
		// Freezing time also stops every InvokeRepeating timer and WaitForSeconds in this class;
		// Update sets timeScale back to 1 on the first frame that pause is false again.
		Time.timeScale=0;
	}
	// ham thuc hien pause
	public void OnCLickPause(){
		StartCoroutine(Pause());
	}
	
	// ham thuc hien timecoutdown
	void TimeCountDown(){
		// giam time xuong
		if(timeOut>=0){
			timeOut--;
		}
		// phan tich min,sec tu timeout
		if(timeOut>=540){
			min=9;
			sec=timeOut-540;
		}else if(timeOut<540 && timeOut>= 480){
			min=8;
			sec=timeOut-480;
		}else if(timeOut<480 && timeOut>= 420){
			min=7;
			sec=timeOut-420;
		}else if(timeOut<420 && timeOut>= 360){
			min=6;
			sec=timeOut-360;
		}else if(timeOut<360 && timeOut>= 300){
			min=5;
			sec=timeOut-300;
		}else if(timeOut<300 && timeOut>= 240){
			min=4;
			sec=timeOut-240;
		}else if(timeOut<240 && timeOut>= 180){
			min=3;
			sec=timeOut-180;
		}else if(timeOut<180 && timeOut>= 120){
			min=2;
			sec=timeOut-120;
		}else if(timeOut<120 && timeOut>= 60){
			min=1;
			sec=timeOut-60;
		}else if(timeOut<60 && timeOut> 0){
			min=0;
			sec=timeOut;
		}else if(timeOut==0){
			min=0;
			sec=0;
			// Reaching 0 ends the battle as a loss.
			lose();
		}else if(timeOut<0){
			min=0;
			sec=0;
		}		
		//chinh sua lai hien thi
		if(sec>=10){
			lblSec.GetComponent<UILabel>().text=sec.ToString();
		}else{
			lblSec.GetComponent<UILabel>().text="0"+sec.ToString();
		}
		lblMin.GetComponent<UILabel>().text="0"+min.ToString()+" :";
		
	}
	
	// ham thuc hien thua game va hien thi effect
	void lose(){
		// Calls MyAdvertisement.ShowFullNormal, stops scrolling, shows the lose effect under the
		// main camera, tweens the logo object to the origin, and leaves the switch to the Level
		// scene to AutoFade.
		MyAdvertisement.ShowFullNormal ();
		GameObject.FindGameObjectWithTag("scroll").GetComponent<UIScrollView>().enabled=false;
		//khoi tao effect
		GameObject effect=Instantiate(loseEff,new Vector3(0,0,0),loseEff.transform.rotation)as GameObject;
		effect.transform.parent=GameObject.FindGameObjectWithTag("MainCamera").transform;
		effect.transform.localScale=loseEff.transform.localScale;
		// hieu ung logo xuat hien tren man hinh
		iTween.MoveTo(GameObject.FindGameObjectWithTag("logo"),iTween.Hash("position",new Vector3(0f,0,0),"speed",1,"easetype","linear"));
		//xoa effect
		Destroy(effect,5);
		//chuyen man hinh giao dien
		AutoFade.LoadLevel("Level",5,1,Color.black);
	}
	
	//cac ham chay update
	void Update(){
		// Runs every frame, so button and overlay states follow coins, cooldown fills and upgrade
		// levels without any events. The labels read the costs from PlayerPrefs again each time,
		// so an upgrade shows at once.
		checkCoin();
		checkSkill();
		CheckStarSol();
		//chinh sua hien thi coin tren man hinh noi dung
		lblCoin.GetComponent<UILabel>().text=coin.ToString();
		lblNv1.GetComponent<UILabel>().text=PlayerPrefs.GetInt("cost1").ToString();
		lblNv2.GetComponent<UILabel>().text=PlayerPrefs.GetInt("cost2").ToString();
		lblNv3.GetComponent<UILabel>().text=PlayerPrefs.GetInt("cost3").ToString();
		lblNv4.GetComponent<UILabel>().text=PlayerPrefs.GetInt("cost4").ToString();
		// Hero levels of 15 and above all show as the maximum.
		if(PlayerPrefs.GetInt("hero_level")<15){	// chinh sua level cua hero hien tren man hinh
			lblLevelHero.GetComponent<UILabel>().text="Level."+PlayerPrefs.GetInt("hero_level");
		}else{
			lblLevelHero.GetComponent<UILabel>().text="Level.15(MAX)";
		}
		//kiem tra trang thai pause
		if(pause){
			btnPause.GetComponent<UIButton>().enabled=false;
		}else{
			btnPause.GetComponent<UIButton>().enabled=true;
		// Because timeScale is reset on every unpaused frame, clearing the static pause flag is
		// enough to resume the game.
		Time.timeScale=1;//dam bao time up lai tu 0,độ lớn vẫn giữ lại
		}
		//doi win-> kiem tra win de tat cac invoke
		if(win){
			// CancelInvoke with no arguments stops every repeating timer on this component: the
			// clock, the income, the skill cooldown and all enemy waves.
			CancelInvoke();
		}
		//goi nut android back ve man hinh giao dien
		if(Input.GetKeyDown(KeyCode.Escape)){			
			// timeScale is global, so it is set back to 1 before leaving; otherwise leaving from a
			// paused battle would leave the next scene frozen.
			Time.timeScale=1;
			AutoFade.LoadLevel("Level",1,1,Color.gray);				
		}
	}
	void LateUpdate(){
		DetectTouch();
	}
	
	//phat hien cham chuot neu click vao background thi chuyen sang di chuyen ve huong phai
	void DetectTouch(){
		// Only touches in their first frame count, and each is converted to world space through
		// this object's camera. A touch exactly at the hero's x leaves the facing unchanged, and
		// when several new touches arrive in one frame, the last one decides.
		foreach(Touch toc in Input.touches){
			if(toc.phase==TouchPhase.Began){
				Vector3 posClick=gameObject.camera.ScreenToWorldPoint(toc.position);
				print(posClick);
				// Touches above y = -25/60 set the facing by which side of the hero they fall on;
				// lower touches, on the UI bar, are ignored.
				if(posClick.x>GameObject.FindGameObjectWithTag("hero").transform.position.x && posClick.y > -25/60f){
					Hero_Controller.moveForward=true;
				}else if(posClick.x<GameObject.FindGameObjectWithTag("hero").transform.position.x && posClick.y > -25/60f){
					Hero_Controller.moveForward=false;
				}
			}
		}
	}
	
	// ban tia tu vi tri chuot, neu trung background thi di chuyen ve huong phai
	void CastRay(){
		// Casts a 2D ray from the mouse position along the camera ray and faces the hero forward
		// only when the object hit is named Bg1 or Bg2.
		Ray ray=Camera.main.ScreenPointToRay(Input.mousePosition);
		RaycastHit2D hit=Physics2D.Raycast(ray.origin,ray.direction,Mathf.Infinity);
		if(hit.collider.gameObject.name=="Bg1" || hit.collider.gameObject.name=="Bg2"){
			Hero_Controller.moveForward=true;
		}else{
			Debug.Log("not clicked");
		}
	}
}
