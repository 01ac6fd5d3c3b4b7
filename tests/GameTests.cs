/*
 * Plays the battle scene through the test harness and checks the game loop: map art and tower
 * health by level, the clock and loss at zero, coin growth, enemy waves and their cap, buying
 * soldiers, skills and their shared cooldown, pausing, the back key, touch steering and labels.
 * Each test starts from LoadGame with a level and a second number that sets the hero's standing
 * (600 leaves the third skill locked, 2400 opens all three, 6000 shows the top level), then
 * advances time with Wait or single steps of a thirtieth of a second.
 */
using UnityEngine;
using Xunit;

public class GameTests : SceneTest
{
	[Theory]
	[InlineData (3, 1)]
	[InlineData (7, 2)]
	[InlineData (12, 3)]
	public void StartSetsBackgroundHeroTowersAndSkillCovers (int level, int map)
	{
		// Level 3 is expected on map 1, 7 on map 2 and 12 on map 3, and the towers scale with
		// level, so level 7 gives 14000 and 10500.
		LoadGame (level, 600);
		Assert.Equal ("map" + map + "_1", Named ("Bg1").GetComponent<UISprite> ().spriteName);
		Assert.Equal ("map" + map + "_2", Named ("Bg2").GetComponent<UISprite> ().spriteName);
		Assert.Equal ("at" + map + "_2", Named ("Bg2").GetComponent<UISprite> ().atlas.name);
		Assert.Equal (-1.5f + 1 / 3f, Hero.transform.position.x, 1);
		Assert.Equal (-0.25f, Hero.transform.position.y, 3);
		Assert.Equal (level * 2000, Tower_Enemy_Controller.health);
		Assert.Equal (level * 1500, Tower_Hero_Controller.health);
		// A shown cover marks a skill that can't be used, so with 600 only the third skill stays
		// covered.
		Assert.False (Shown ("bg_dark5") || Shown ("bg_dark6"));
		Assert.True (Shown ("bg_dark7"));
	}

	[Fact]
	public void ClockCountsDownInTheLabelsAndLosesAtZero ()
	{
		LoadGame (1, 0);
		// One second off the starting ten minutes reads 09 : 59; later, 66 seconds less one shows
		// 65, which is 1 minute 5.
		Wait (1);
		Assert.Equal ("09 :", Text ("lblMin"));
		Assert.Equal ("59", Text ("lblSec"));
		GamePlay.timeOut = 66;
		Wait (1);
		Assert.Equal ("01 :", Text ("lblMin"));
		Assert.Equal ("05", Text ("lblSec"));
		GamePlay.timeOut = 1;
		Wait (1);
		Assert.Equal ("00 :", Text ("lblMin"));
		Assert.Equal ("00", Text ("lblSec"));
		Assert.NotNull (Named ("loseEff(Clone)"));
		Assert.False (Named ("scroll").GetComponent<UIScrollView> ().enabled);
		// The level screen is asked for between 4.9 and 5.1 seconds after the loss.
		Wait (4.9f);
		Assert.Null (EngineHost.levelAsked);
		Wait (0.2f);
		Assert.Equal ("Level", EngineHost.levelAsked);
	}

	[Fact]
	public void CoinsGrowByLevelEachSecondAndAreSaved ()
	{
		PlayerPrefs.SetInt ("coin", 50);
		LoadGame (3, 0);
		Assert.Equal ("50", Text ("lblCoin"));
		Wait (1);
		// At level 3 one second adds 15 coins, 50 + 15 = 65, and the total is also written to the
		// coin pref.
		Assert.Equal (65, GamePlay.coin);
		Assert.Equal ("65", Text ("lblCoin"));
		Assert.Equal (65, PlayerPrefs.GetInt ("coin"));
	}

	[Fact]
	public void WavesComeByTheLevelsTimesAndTheBossAfterItsWait ()
	{
		LoadGame (1, 0);
		// Two entries at start, one of them the enemy tower; the next enemy arrives between 29.9
		// and 30.1 s, the boss between 219.9 and 220.1 s.
		Assert.Equal (2, GamePlay.listOfEnemy.Count);
		Wait (29.9f);
		Assert.Equal (2, GamePlay.listOfEnemy.Count);
		Wait (0.2f);
		Assert.Equal (3, GamePlay.listOfEnemy.Count);
		Wait (189.8f);
		Assert.Null (Find ("boss"));
		Wait (0.2f);
		Assert.NotNull (Find ("boss"));
		Assert.NotNull (Find ("enemy3"));
	}

	[Fact]
	public void SpawnsStopAtSixteenInTheEnemyList ()
	{
		LoadGame (1, 0);
		// Thirteen extra entries make 15; one wave spawn reaches 16 and then spawning stops.
		for (int i = 0; i < 13; i++) GamePlay.listOfEnemy.Add (new GameObject ("far"));
		Wait (30.1f);
		Assert.Equal (16, GamePlay.listOfEnemy.Count);
		Wait (10);
		Assert.Equal (16, GamePlay.listOfEnemy.Count);
	}

	[Fact]
	public void LevelsOutsideOneToFifteenStartNoWaves ()
	{
		// Such a level leaves the towers' static health as it was: a fresh process has none.
		Tower_Hero_Controller.health = Tower_Enemy_Controller.health = 1500;
		LoadGame (16, 0);
		Wait (31);
		Assert.Single (GamePlay.listOfEnemy);
	}

	[Fact]
	public void BuyingASoldierPaysCoolsDownAndSendsItASecondLater ()
	{
		PlayerPrefs.SetInt ("coin", 120);
		LoadGame (1, 0);
		Assert.True (Enabled ("btnNv1"));
		Assert.False (Enabled ("btnNv2"));
		Assert.True (Shown ("bg_dark2"));
		Click ("btnNv1");
		// The first soldier costs 100, so 120 leaves 20, and a second click during the cooldown
		// buys nothing.
		Assert.Equal (20, GamePlay.coin);
		Assert.False (Enabled ("btnNv1"));
		Click ("btnNv1");
		Assert.Equal (20, GamePlay.coin);
		Wait (0.9f);
		Assert.Null (Find ("soldier1"));
		Wait (0.2f);
		// The soldier appears between 0.9 and 1.1 s after the click, 0.4166667 left of -1.5,
		// making listOfHero three long.
		Assert.Equal (-1.5f - 0.4166667f, Find ("soldier1").transform.position.x, 1);
		Assert.Equal (3, GamePlay.listOfHero.Count);
		Assert.Equal (1 - 33 * 0.001f, Named ("ProgressChar1").GetComponent<UISprite> ().fillAmount, 3);
	}

	[Fact]
	public void BuyButtonWaitsForTheCostAndTheDrainedBar ()
	{
		LoadGame (1, 0);
		Assert.False (Enabled ("btnNv1"));
		GamePlay.coin = 100;
		EngineHost.Step (1f / 30);
		Assert.True (Enabled ("btnNv1"));
		Assert.False (Shown ("bg_dark1"));
		// A bar at 0.002 still counts as cooling and disables the button; two steps later it is
		// enabled again, which fits the 0.001 a step behind the previous test's 1 − 33 × 0.001.
		Named ("ProgressChar1").GetComponent<UISprite> ().fillAmount = 0.002f;
		EngineHost.Step (1f / 30);
		Assert.False (Enabled ("btnNv1"));
		EngineHost.Step (1f / 30);
		EngineHost.Step (1f / 30);
		Assert.True (Enabled ("btnNv1"));
	}

	[Fact]
	public void SkillsLandAheadOfTheHeroWhoHaltsForASecond ()
	{
		LoadGame (1, 2400);
		Click ("btnSkill1");
		float x = Hero.transform.position.x;
		// Fire lands 1.25 right of the hero, who holds still for at least 0.9 s and has speed 0.18
		// again by 1.1 s.
		Assert.Equal (x + 1.25f, Find ("fireSkill").transform.position.x, 3);
		Assert.True (Shown ("bg_dark5") && Shown ("bg_dark6") && Shown ("bg_dark7"));
		Assert.Equal ("skill", Hero_Controller.trig);
		Wait (0.9f);
		Assert.Equal (x, Hero.transform.position.x, 3);
		Wait (0.2f);
		Assert.Equal (0.18f, Hero_Controller.speed);
		// 11.6 s after fire the shared cooldown is over, so ice can be cast; it appears at y
		// 0.8333334 and within 0.5 s gives way to an ice object about 1.25 ahead of the hero.
		Wait (10.5f);
		Click ("btnSkill2");
		x = Hero.transform.position.x;
		Assert.Equal (0.8333334f, Find ("iceSkill").transform.position.y, 3);
		Wait (0.5f);
		Assert.Null (Find ("iceSkill"));
		// The ground shakes under the ice.
		Assert.InRange (Find ("ice").transform.position.x, x + 1.2f, x + 1.3f);
		Assert.InRange (Find ("ice").transform.position.y, -0.05f, 0.05f);
		Wait (11.5f);
		Click ("btnSkill3");
		Assert.Equal (Hero.transform.position.x + 1.25f, Find ("thunderSkill").transform.position.x, 3);
		Wait (10);
		Assert.Null (Find ("fireSkill"));
	}

	[Fact]
	public void SkillsUnlockByHeroLevelAndShareOneCooldown ()
	{
		LoadGame (1, 600);
		Click ("btnSkill3");
		Assert.Null (Find ("thunderSkill"));
		Click ("btnSkill1");
		// Five seconds in, the shared cooldown still blocks ice; the first two covers clear
		// between 10.5 and 11.1 s.
		Wait (5);
		Click ("btnSkill2");
		Assert.Null (Find ("iceSkill"));
		Wait (5.5f);
		Assert.True (Shown ("bg_dark6"));
		Wait (0.6f);
		Assert.False (Shown ("bg_dark5") || Shown ("bg_dark6"));
		Assert.True (Shown ("bg_dark7"));
		Click ("btnSkill2");
		Assert.NotNull (Find ("iceSkill"));
	}

	[Fact]
	public void PauseRaisesTheUpgradeScreenAndStopsTime ()
	{
		LoadGame (1, 0);
		// Pausing drops the scroll panel to depth 0, disables scrolling, opens the upgrade screen
		// with Bg1 at depth 1500, and sets timeScale to 0 within 0.2 s, freezing the clock and the
		// hero.
		Click ("btnPause");
		Assert.True (GamePlay.pause);
		Assert.Equal (0, Named ("scroll").GetComponent<UIPanel> ().depth);
		Assert.False (Named ("scroll").GetComponent<UIScrollView> ().enabled);
		Assert.NotNull (Find ("bgUpgrade"));
		Assert.Equal (1500, Named ("Bg1").GetComponent<UISprite> ().depth);
		Wait (0.2f);
		Assert.Equal (0f, Time.timeScale);
		string sec = Text ("lblSec");
		float x = Hero.transform.position.x;
		Wait (3);
		Assert.Equal (sec, Text ("lblSec"));
		Assert.Equal (x, Hero.transform.position.x);
	}

	[Fact]
	public void BackKeyRestartsTimeAndGoesBackToTheLevelScreen ()
	{
		LoadGame (1, 0);
		Click ("btnPause");
		Wait (0.3f);
		EngineHost.KeyDown (KeyCode.Escape);
		// Escape from pause restores timeScale 1 on the next step and asks for the level screen
		// within a second.
		EngineHost.Step (1f / 30);
		Assert.Equal (1f, Time.timeScale);
		Wait (1);
		Assert.Equal ("Level", EngineHost.levelAsked);
	}

	[Fact]
	public void TouchAboveTheBarTurnsTheHero ()
	{
		LoadGame (1, 0);
		// A touch left of the hero and one at y 50, under the bar, both leave moveForward false.
		EngineHost.TouchBegan (new Vector2 (100, 300));
		EngineHost.Step (1f / 30);
		Assert.False (Hero_Controller.moveForward);
		EngineHost.TouchBegan (new Vector2 (700, 50));
		EngineHost.Step (1f / 30);
		Assert.False (Hero_Controller.moveForward);
		// Right of the spawned hero, left of where his prefab stands.
		EngineHost.TouchBegan (new Vector2 (300, 300));
		EngineHost.Step (1f / 30);
		Assert.True (Hero_Controller.moveForward);
	}

	[Fact]
	public void LabelsShowCostsHeroLevelAndStars ()
	{
		PlayerPrefs.SetInt ("level_sol1", 3);
		LoadGame (1, 6000);
		// 6000 gives the top level with (MAX); the label follows hero_level on the next step, and
		// level_sol1 3 shows only soldier 1's first three stars.
		Assert.Equal ("Level.15(MAX)", Text ("lblLevelHero"));
		Assert.Equal ("100", Text ("lblNv1"));
		Assert.Equal ("250", Text ("lblNv4"));
		Assert.True (Game.star1_1.activeSelf && Game.star1_2.activeSelf && Game.star1_3.activeSelf);
		Assert.False (Game.star1_4.activeSelf || Game.star1_5.activeSelf || Game.star2_1.activeSelf);
		PlayerPrefs.SetInt ("hero_level", 14);
		EngineHost.Step (1f / 30);
		Assert.Equal ("Level.14", Text ("lblLevelHero"));
	}
}
