/*
 * Pulses a UI image's alpha between minAlpha and maxAlpha without end, using CrossFadeAlpha. Start
 * picks one of two loops: FadeImage begins at minAlpha and fades in first, while FadeImage2 jumps
 * to maxAlpha after startDelay and fades out first. Each wait is the fade duration plus a hold, so
 * with fadeSpeed 1 and maxAlphaDelay 0.5 the image reaches full and stays there 0.5 seconds before
 * fading out.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class Glow : MonoBehaviour
{
	public Image img;
	public float fadeSpeed;
	public float minAlpha;
	public float maxAlpha;
	public bool startAtMinAlpha;
	public float startDelay;
	public float minAlphaDelay;
	public float maxAlphaDelay;

    // Start is called before the first frame update
    void Start()
    {
        if(startAtMinAlpha == false)
        {
        	StartCoroutine("FadeImage");
        }
        else
        {
			StartCoroutine("FadeImage2");
        }
    }

    public IEnumerator FadeImage(){

        // Set before the delay so the image is already dim while it waits.
        img.canvasRenderer.SetAlpha(minAlpha);
        yield return new WaitForSeconds(startDelay);
        while (true)
        {
			FadeIn();
            yield return new WaitForSeconds(fadeSpeed + maxAlphaDelay);
			FadeOut();
            yield return new WaitForSeconds(fadeSpeed + minAlphaDelay);
        }
    }

    public IEnumerator FadeImage2(){

        yield return new WaitForSeconds(startDelay);
        // Unlike FadeImage, the alpha is left unchanged until startDelay has passed.
        img.canvasRenderer.SetAlpha(maxAlpha);
        while (true)
        {
			FadeOut();
            yield return new WaitForSeconds(fadeSpeed + minAlphaDelay);
			FadeIn();
            yield return new WaitForSeconds(fadeSpeed + maxAlphaDelay);
        }
    }

	public void FadeIn(){
		img.CrossFadeAlpha(maxAlpha, fadeSpeed, false);
	}

	public void FadeOut(){
		img.CrossFadeAlpha(minAlpha, fadeSpeed, false);
	}
}
