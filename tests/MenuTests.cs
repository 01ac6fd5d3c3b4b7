/*
 * Loads the menu scene and checks its start-up scaling, stored defaults, music and sound toggles,
 * slide-in animation, start button and back key.
 */
using UnityEngine;
using Xunit;

public class MenuTests : SceneTest
{
	[Fact]
	public void StartScalesStoresDefaultsTogglesAndSlidesIn ()
	{
		EngineHost.SetScreen (1600, 960);
		PlayerPrefs.SetInt ("coin", 500);
		PlayerPrefs.SetInt ("music", 0);
		Scenes.Load ("menu");
		// A 1600 by 960 screen gives scale 2 on both axes, stored in scaleX and scaleY; a stored
		// coin is kept while missing prefs get defaults.
		Assert.Equal (2f, Named ("Menu").transform.localScale.x);
		Assert.Equal (2f, PlayerPrefs.GetFloat ("scaleX"));
		Assert.Equal (2f, PlayerPrefs.GetFloat ("scaleY"));
		Assert.Equal (500, PlayerPrefs.GetInt ("coin"));
		Assert.Equal (1, PlayerPrefs.GetInt ("level"));
		Assert.Equal (250, PlayerPrefs.GetInt ("cost4"));
		// A stored music 0 shows the music toggle on and mutes the menu audio, so the toggle's
		// value means muted.
		Assert.True (Named ("btnMusic").GetComponent<UIToggle> ().value);
		Assert.True (Named ("Menu").GetComponent<AudioSource> ().mute);
		Assert.False (Named ("btnSound").GetComponent<UIToggle> ().value);
		Assert.True (Named ("deco1").transform.position.x < -20);
		Wait (1.4f);
		// Decorations slide in by 1.4 s; the buttons appear between 1.4 and 1.5 s.
		Assert.Equal (-1.2f, Named ("deco1").transform.position.x, 3);
		Assert.Equal (0.6f, Named ("logo").transform.position.y, 3);
		Assert.False (Shown ("btnStart"));
		Wait (0.1f);
		Assert.True (Shown ("btnStart") && Shown ("btnMusic") && Shown ("btnSound"));
	}

	[Fact]
	public void StartButtonClicksPunchesAndLoadsTheLevelScreen ()
	{
		Scenes.Load ("menu");
		Wait (1.5f);
		Click ("btnStart");
		// The click sound plays at once, the button is punched past 1.3 scale, and the level
		// screen is asked for between 0.95 and 1.05 s, after which no objects remain.
		Assert.Equal ("btnClick", Named ("Menu").GetComponent<AudioSource> ().lastPlayed.name);
		Wait (0.25f);
		Assert.True (Named ("btnStart").transform.localScale.x > 1.3f);
		Wait (0.7f);
		Assert.Null (EngineHost.levelAsked);
		Wait (0.1f);
		Assert.Equal ("Level", EngineHost.levelAsked);
		Assert.Empty (EngineHost.objects);
	}

	[Fact]
	public void MusicAndSoundTogglesMuteAndStore ()
	{
		Scenes.Load ("menu");
		Wait (1.5f);
		AudioSource audio = Named ("Menu").GetComponent<AudioSource> ();
		Click ("btnMusic");
		Assert.True (audio.mute);
		Assert.Equal (0, PlayerPrefs.GetInt ("music"));
		Click ("btnMusic");
		Assert.False (audio.mute);
		Assert.Equal (1, PlayerPrefs.GetInt ("music"));
		// The sound toggle stores sound 0 and leaves the music unmuted.
		Click ("btnSound");
		Assert.Equal (0, PlayerPrefs.GetInt ("sound"));
		Assert.False (audio.mute);
	}

	[Fact]
	public void BackKeyQuitsWhenNoAdIsUp ()
	{
		Scenes.Load ("menu");
		EngineHost.Step (1f / 30);
		Assert.False (EngineHost.quitAsked);
		EngineHost.KeyDown (KeyCode.Escape);
		EngineHost.Step (1f / 30);
		Assert.True (EngineHost.quitAsked);
	}
}
