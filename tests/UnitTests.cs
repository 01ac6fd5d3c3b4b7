/*
 * Checks how units behave in the battle scene: the hero, soldiers, thrown stones and spears, both
 * towers, enemies and the boss. Attacks are driven with Anim and collisions with Hit, and health
 * is read through Bar. Frame advances one thirtieth of a second, and Trigger reads the last
 * animator trigger a unit set.
 */
using UnityEngine;
using Xunit;

public class UnitTests : SceneTest
{
	static void Frame () { EngineHost.Step (1f / 30); }
	static string Trigger (GameObject unit) { return unit.GetComponent<Animator> ().lastTrigger; }

	[Fact]
	public void HeroWalksAttacksRetreatsTakesHitsDiesAndReturns ()
	{
		LoadGame (1, 0);
		GameObject hero = Hero;
		float x = hero.transform.position.x;
		Wait (1);
		// Units walk 0.18 units a second; an enemy 0.3 ahead is in reach, so the hero attacks with
		// speed 0.
		Assert.Equal (x + 0.18f, hero.transform.position.x, 2);
		Assert.Equal ("idle", Trigger (hero));
		Find ("enemy1").transform.position = hero.transform.position + new Vector3 (0.3f, 0, 0);
		Frame ();
		Assert.Equal ("attack", Trigger (hero));
		Assert.Equal (0f, Hero_Controller.speed);
		// With moveForward off the hero walks back and stops at -1.5 - 0.4166667.
		Hero_Controller.moveForward = false;
		Wait (6);
		Assert.Equal (-1.5f - 0.4166667f, hero.transform.position.x, 3);
		// An enemy1 hit takes 10 of the hero's 500 here, leaving 0.98; 49 more make 500 in all, so
		// the hero dies, drops to y -0.0833 and returns between 9.9 and 10.1 s later.
		Anim ("enemy1", "Attack");
		Hit (hero, "sword_enemy1");
		Frame ();
		Assert.Equal (0.98f, Bar (hero), 3);
		for (int i = 0; i < 49; i++) Hit (hero, "sword_enemy1");
		Frame ();
		Assert.False (Hero_Controller.status);
		Assert.Equal (0, Hero_Controller.damage);
		Assert.Equal (-0.083333336f, hero.transform.position.y, 3);
		Wait (9.9f);
		Assert.False (Hero_Controller.status);
		Wait (0.2f);
		Assert.True (Hero_Controller.status);
	}

	[Fact]
	public void HeroLevelFollowsExperienceAndSetsDamageAndHealth ()
	{
		// Pairs of experience and expected hero_level: 100 is still level 1, 101 gives 2, 5301
		// gives 15.
		int[,] levels = { { 0, 1 }, { 100, 1 }, { 101, 2 }, { 5300, 14 }, { 5301, 15 } };
		for (int i = 0; i < levels.GetLength (0); i++) {
			Hero_Controller.exp = levels[i, 0];
			Hero_Controller.CheckLevel ();
			Assert.Equal (levels[i, 1], PlayerPrefs.GetInt ("hero_level"));
		}
		Hero_Controller.exp = -5;
		Hero_Controller.CheckLevel ();
		Assert.Equal (15, Hero_Controller.level);

		// With 250 the hero deals 60 while attacking and 0 after Idle, and has 1500 health, so a
		// 10 hit leaves 1490 / 1500.
		LoadGame (1, 250);
		Assert.Equal (60, Hero_Controller.damage);
		Anim ("hero", "Idle");
		Assert.Equal (0, Hero_Controller.damage);
		Anim ("hero", "Attack");
		Assert.Equal (60, Hero_Controller.damage);
		Anim ("enemy1", "Attack");
		Hit (Hero, "sword_enemy1");
		Frame ();
		Assert.Equal (1490 / 1500f, Bar (Hero), 4);
	}

	[Fact]
	public void SoldierWalksAttacksTheNearestEnemyTakesHitsAndDies ()
	{
		PlayerPrefs.SetInt ("coin", 1000);
		// health1 20 gives the soldier 20 health: one 10 hit halves the bar and the second kills
		// it, leaving the hero and his tower in listOfHero.
		PlayerPrefs.SetInt ("health1", 20);
		LoadGame (1, 0);
		Click ("btnNv1");
		Wait (1.1f);
		GameObject soldier = Find ("soldier1");
		float x = soldier.transform.position.x;
		Wait (1);
		Assert.Equal (x + 0.18f, soldier.transform.position.x, 2);
		Find ("enemy1").transform.position = soldier.transform.position + new Vector3 (0.3f, 0, 0);
		Frame ();
		Assert.Equal ("attack", Trigger (soldier));
		Anim ("soldier1", "Attack");
		Assert.Equal (10, Soldier1_Controller.damage);
		Anim ("enemy1", "Attack");
		Hit (soldier, "sword_enemy1");
		Frame ();
		Assert.Equal (0.5f, Bar (soldier));
		Hit (soldier, "sword_enemy1");
		Frame ();
		Assert.Null (Find ("soldier1"));
		Assert.Equal (2, GamePlay.listOfHero.Count);
	}

	[Fact]
	public void StonesAndSpearsFlyRightAndVanishOnAnEnemy ()
	{
		PlayerPrefs.SetInt ("coin", 1000);
		LoadGame (1, 0);
		Click ("btnNv2");
		Click ("btnNv4");
		// The soldiers come out in the last of these frames, started before it ends.
		Wait (1);
		Anim ("soldier2", "Attack");
		Anim ("soldier4", "Attack");
		GameObject stone = Find ("stone"), spear = Find ("spear");
		// Stones are parented to Bg and fly 1 unit a second; touching a hero does nothing.
		Assert.Same (Named ("Bg").transform, stone.transform.parent);
		float x = stone.transform.position.x;
		Wait (1);
		Assert.Equal (x + 1, stone.transform.position.x, 2);
		Hit (stone, "hero");
		Frame ();
		Assert.NotNull (Find ("stone"));
		GameObject enemy = Find ("enemy1");
		Hit (enemy, "stone");
		Frame ();
		Assert.Null (Find ("stone"));
		// Against enemy1's 300 health the stone takes 15 and the spear 25 more: 285, then 260.
		Assert.Equal (285 / 300f, Bar (enemy), 3);
		Assert.Equal ("bang", enemy.GetComponent<AudioSource> ().lastPlayed.name);
		Hit (enemy, "spear");
		Frame ();
		Assert.Null (Find ("spear"));
		Assert.Equal (260 / 300f, Bar (enemy), 3);
	}

	[Fact]
	public void EnemyTowerTakesHitsByTagAndItsFallWinsAndUnlocksTheNextLevel ()
	{
		PlayerPrefs.SetInt ("player_level", 2);
		LoadGame (2, 0);
		GameObject tower = Named ("tower_enemy");
		// At level 2 the tower has 4000: lightning takes 40 and tints it Color32 60, 60, 60, ice
		// takes 50, and the hero's sword takes 20 only after Attack.
		Assert.Equal (4000f, Tower_Enemy_Controller.health);
		Hit (tower, "lighting");
		Assert.Equal (3960f, Tower_Enemy_Controller.health);
		Assert.Equal ((Color)new Color32 (60, 60, 60, 255), tower.GetComponent<UISprite> ().color);
		Hit (tower, "ice");
		Assert.Equal (3910f, Tower_Enemy_Controller.health);
		Anim ("hero", "Idle");
		Hit (tower, "sword_hero");
		Assert.Equal (3910f, Tower_Enemy_Controller.health);
		Anim ("hero", "Attack");
		Hit (tower, "sword_hero");
		Assert.Equal (3890f, Tower_Enemy_Controller.health);
		// Ice from 30 wins, drops the tower from listOfEnemy and raises player_level from 2 to 3;
		// the clock stops and the level screen follows about 5 s later.
		Tower_Enemy_Controller.health = 30;
		Hit (tower, "ice");
		Frame ();
		Assert.True (GamePlay.win);
		Assert.DoesNotContain (tower, GamePlay.listOfEnemy);
		Assert.Equal (3, PlayerPrefs.GetInt ("player_level"));
		string sec = Text ("lblSec");
		Wait (4.9f);
		Assert.Equal (sec, Text ("lblSec"));
		Assert.Null (EngineHost.levelAsked);
		Wait (0.2f);
		Assert.Equal ("Level", EngineHost.levelAsked);
	}

	[Fact]
	public void WinningAnEarlierLevelUnlocksNothing ()
	{
		PlayerPrefs.SetInt ("player_level", 5);
		LoadGame (2, 0);
		Tower_Enemy_Controller.health = 10;
		Hit (Named ("tower_enemy"), "ice");
		Frame ();
		Assert.True (GamePlay.win);
		Assert.Equal (5, PlayerPrefs.GetInt ("player_level"));
	}

	[Fact]
	public void FireBurnsTowersAndEnemiesForTenSeconds ()
	{
		LoadGame (1, 0);
		GameObject tower = Named ("tower_enemy"), enemy = Find ("enemy1");
		Hit (tower, "fire");
		Hit (enemy, "fire");
		Assert.NotEqual (new Color (1, 1, 1, 1), tower.GetComponent<UISprite> ().color);
		// A second burn runs ten seconds from itself, at the same rate.
		Wait (5);
		Hit (tower, "fire");
		Hit (enemy, "fire");
		Wait (5.5f);
		Assert.NotEqual (new Color (1, 1, 1, 1), tower.GetComponent<UISprite> ().color);
		Wait (5);
		// The second fire at 5 s restarts the ten-second burn, so both targets burn 15 s; the
		// expected loss of about 60 from 2000 and from 300 is 4 a second, and after the burn
		// nothing changes.
		Assert.InRange (Tower_Enemy_Controller.health, 1939f, 1941f);
		Assert.InRange (Bar (enemy), 239 / 300f, 241 / 300f);
		Assert.Equal (new Color (1, 1, 1, 1), tower.GetComponent<UISprite> ().color);
		float health = Tower_Enemy_Controller.health, bar = Bar (enemy);
		Wait (2);
		Assert.Equal (health, Tower_Enemy_Controller.health);
		Assert.Equal (bar, Bar (enemy));
	}

	[Fact]
	public void PlayerTowerTakesEnemyHitsAndItsFallLoses ()
	{
		LoadGame (2, 0);
		GameObject tower = Named ("tower_hero");
		// At level 2 the player tower has 3000; enemy1 swords count only after Attack, 10 each,
		// and its fall disables buying and loses the game.
		Assert.Equal (3000f, Tower_Hero_Controller.health);
		Anim ("enemy1", "Idle");
		Hit (tower, "sword_enemy1");
		Assert.Equal (3000f, Tower_Hero_Controller.health);
		Anim ("enemy1", "Attack");
		Hit (tower, "sword_enemy1");
		Assert.Equal (2990f, Tower_Hero_Controller.health);
		Tower_Hero_Controller.health = 10;
		Hit (tower, "sword_enemy1");
		Frame ();
		Assert.DoesNotContain (tower, GamePlay.listOfHero);
		Assert.False (Enabled ("btnNv1"));
		Assert.NotNull (Named ("loseEff(Clone)"));
		Wait (5.1f);
		Assert.Equal ("Level", EngineHost.levelAsked);
	}

	[Fact]
	public void EnemiesWalkLeftAttackInReachAndTheirDeathGivesExperience ()
	{
		LoadGame (1, 95);
		GameObject enemy = Find ("enemy1");
		// The enemy walks left 0.18 a second; a 20 hero hit leaves 280 / 300, six ice hits of 50
		// finish it, and 95 experience plus the kill gives 105, past 100, so hero_level becomes 2.
		float x = enemy.transform.position.x;
		Wait (1);
		Assert.Equal (x - 0.18f, enemy.transform.position.x, 2);
		Assert.Equal ("idle", Trigger (enemy));
		enemy.transform.position = Hero.transform.position + new Vector3 (0.3f, 0, 0);
		Frame ();
		Assert.Equal ("attack", Trigger (enemy));
		Anim ("enemy1", "Attack");
		Assert.Equal (10, Enemy1_Controller.damage);
		Anim ("enemy1", "Idle");
		Assert.Equal (0, Enemy1_Controller.damage);
		Hit (enemy, "sword_hero");
		Frame ();
		Assert.Equal (280 / 300f, Bar (enemy), 3);
		for (int i = 0; i < 6; i++) Hit (enemy, "ice");
		Frame ();
		Assert.Null (Find ("enemy1"));
		Assert.Single (GamePlay.listOfEnemy);
		Assert.Equal (105, Hero_Controller.exp);
		Assert.Equal (2, PlayerPrefs.GetInt ("hero_level"));
	}

	[Fact]
	public void BossAndRangedEnemiesTakeTheirFigures ()
	{
		// Enemy2 deals 15 and the boss 60; the boss has 1500 health, so ice leaves 1450, and
		// enemy2's hit leaves the hero 485 of 500 with a bang.
		LoadGame (3, 0);
		Named ("Camera").SendMessage ("AddBoss");
		Named ("Camera").SendMessage ("AddEnemy2");
		Frame ();
		Assert.Equal (15, Enemy2_Controller.damage);
		Anim ("boss", "Attack");
		Assert.Equal (60, Boss_Controller.damage);
		GameObject boss = Find ("boss");
		Hit (boss, "ice");
		Frame ();
		Assert.Equal (1450 / 1500f, Bar (boss), 4);
		Hit (Hero, "sword_enemy2");
		Frame ();
		Assert.Equal (485 / 500f, Bar (Hero), 4);
		Assert.Equal ("bang", Hero.GetComponent<AudioSource> ().lastPlayed.name);
	}
}
