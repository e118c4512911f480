/*
 * Flashes an image: OnEnableShow makes the CanvasGroup fully visible, holds it for one real-time
 * second, then fades it out.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class ImageComeGi : MonoBehaviour
{

    float duration = 0.3f;
    public void OnEnableShow()
    {
        GetComponent<CanvasGroup>().alpha = 1;
		StartCoroutine(count());
    }

	IEnumerator count()
    {
        float waitTime = Time.realtimeSinceStartup + 1;
        while (Time.realtimeSinceStartup < waitTime)
        {
            yield return 0;
        }

        // The fade runs on scaled Time.deltaTime, so it stalls while Time.timeScale is 0. Alpha
        // always ends at exactly 0.
        float timer = 0;
        while (timer < duration)
        {
            float progress = timer / duration;
            GetComponent<CanvasGroup>().alpha = 1 - progress;
        	yield return null;
            timer += Time.deltaTime;

        }
        GetComponent<CanvasGroup>().alpha = 0;
    }
}
