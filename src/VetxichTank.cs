/*
 * On each enable it resets all sprites to opaque white. After timeDead seconds it fades the first
 * three sprites one after another, 0.1 s apart, down to about 10% alpha.
 */
using System.Collections;
using UnityEngine;

public class VetxichTank : MonoBehaviour
{
    public SpriteRenderer[] sprites;
    public float timeDead = 4;
    public float speed = 2;

	void OnEnable()
    {
        for (int i = 0; i < sprites.Length; i++)
        {
            sprites[i].color = new Color(1, 1, 1, 1);
        }
        StartCoroutine(Wait());
    }

    IEnumerator FadeSprite(int index)
    {
        // Alpha falls by speed per second, so with speed 2 the fade from 1 to 0.1 takes about 0.45
        // s, and the last value set is at or just above 0.1.
        for (float i = 1; i >= 0.1f; i -= Time.deltaTime * speed)
        {
            sprites[index].color = new Color(1, 1, 1, i);
            yield return null;
        }
           
        
    }

    IEnumerator Wait()
    {
        yield return new WaitForSeconds(timeDead);
        StartCoroutine(FadeSprite(0));
        yield return new WaitForSeconds(0.1f);
        StartCoroutine(FadeSprite(1));
        yield return new WaitForSeconds(0.1f);
        StartCoroutine(FadeSprite(2));
    }
}
