/*
 * Plays the logo video on wake and watches whether playback actually begins. If it has not started
 * within Time_Next_Action seconds, or the player raises an error, the video is stopped and a
 * sprite is faded toward white, held for a second, then faded back. Both paths end in Next_Action,
 * which waits until the video is no longer playing, disables and hides the video and sprite, and
 * activates OwlLogo.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.Video;

public class Logo_Movie : MonoBehaviour 
{
    public VideoPlayer Video_GalsaTraLogo;
    public SpriteRenderer GalsaTraLogo_Texture;

    public GameObject OwlLogo;

    /// <summary>
    /// Grace period in seconds for playback to start before switching to the sprite.
    /// </summary>
    private float Time_Next_Action = 0.5f;

	void Awake () 
	{
        Video_GalsaTraLogo.gameObject.SetActive(true);
        Video_GalsaTraLogo.Play();
        // Started by name so the error handler can stop it with the same string;
        // StopCoroutine(string) only matches coroutines started by string.
        StartCoroutine("Check_GalsaTraLogo");
		Video_GalsaTraLogo.errorReceived += (source, message) => 
		{
			Debug.Log("Print error message here." + message);
			StopCoroutine("Check_GalsaTraLogo");
			StartCoroutine("ReStart_GalsaTraLogo");
		};
	}

    IEnumerator Check_GalsaTraLogo()
    {
        float timer = 0.0f;
        // Frame time accumulates while waiting; at 60 fps roughly 31 frames pass before timer
        // exceeds 0.5.
        while(Video_GalsaTraLogo.isPlaying == false)
        {
            timer += Time.deltaTime;
            if(timer > Time_Next_Action)
            {
                StartCoroutine("ReStart_GalsaTraLogo");
                yield break;
            }
            yield return null;
        }
        StartCoroutine(Next_Action());

    }

    IEnumerator ReStart_GalsaTraLogo()
    {

        // If the video began playing after all, the fade is skipped and control goes straight to
        // Next_Action.
        if (Video_GalsaTraLogo.isPlaying == false)
        {
            Video_GalsaTraLogo.Stop();
            GalsaTraLogo_Texture.gameObject.SetActive(true);

            float timer = 0.0f;
            Color startColor = GalsaTraLogo_Texture.color;
            Color targetColor = Color.white;
            while(timer <= 1)
            {
                timer += Time.deltaTime;
                GalsaTraLogo_Texture.color = Color.Lerp(startColor, targetColor, timer);
                yield return null;
            }

            yield return new WaitForSeconds(1.0f);

            timer = 0.0f;
            // This fade-back runs at double speed, about half a second; Color.Lerp clamps t, so a
            // final overshoot past 1 is harmless.
            while(timer <= 1)
            {
                timer += Time.deltaTime * 2;
                GalsaTraLogo_Texture.color = Color.Lerp(targetColor, startColor, timer);
                yield return null;
            }
        }

        StartCoroutine(Next_Action());
    }

	IEnumerator Next_Action () 
	{
        while(Video_GalsaTraLogo.isPlaying == true)
        {
            yield return null;
        }
        Video_GalsaTraLogo.enabled = false;
        GalsaTraLogo_Texture.gameObject.SetActive(false);
        Video_GalsaTraLogo.gameObject.SetActive(false);

        OwlLogo.SetActive(true);
	}
}
