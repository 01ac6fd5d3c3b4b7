// Replacement for the AutoFade scene fader: LoadLevel waits the fade-out time (scaled), then
// loads the level. The fade itself is drawing, which is not done here.
using System.Collections;
using UnityEngine;

public class AutoFade : MonoBehaviour
{
	public static void LoadLevel (string level, float fadeOutTime, float fadeInTime, Color color)
	{
		AutoFade fade = new GameObject ("AutoFade").AddComponent<AutoFade> ();
		fade.StartCoroutine (fade.Fade (level, fadeOutTime));
	}

	IEnumerator Fade (string level, float fadeOutTime)
	{
		yield return new WaitForSeconds (fadeOutTime);
		Application.LoadLevel (level);
	}
}
