/*
 * Animates a UISprite's fill amount from 0 to 1 over transDuration seconds, shaped by an
 * AnimationCurve, and plays an optional sound when spawned. A callback fires once the fill ends.
 * Init must run first, because it caches the sprite that every other member reads.
 */
using UnityEngine;
using System.Collections;

public class CrackSpawn : MonoBehaviour
{
    UISprite sprite;

    public delegate float Easer(float time);
    public AnimationCurve animationCurve;

    public MyDelegates.DelegateVoid m_callBackOnAnimEnd;

    [UnityExtension.Modular("AudioObject", false)]
    public AudioObject  m_audioObject;
    //easing
    public float transDuration = 1.0f;


    public float FillAmount
    {
        get { return sprite.fillAmount;  }
        set { sprite.fillAmount = value; }
    }

    public void Init()
    {
        sprite = gameObject.GetComponent<UISprite>();
        sprite.fillAmount = 0;
    }


    public void SpawnMe()
    {
        if (gameObject.activeSelf)
        {
            // A coroutine cannot start on an inactive object, so the fill only runs when the
            // object is active. The sound plays either way, but the end callback comes only from
            // the fill.
            StartCoroutine(FillTo(0, 1, transDuration, animationCurve.Evaluate));
        }

        if (m_audioObject != null)
        {
            m_audioObject.Play();
        }

    }

    public void OnAnimOver()
    {
        if (m_callBackOnAnimEnd != null)
            m_callBackOnAnimEnd();
    }

    public void SetToInactive()
    {
        sprite.fillAmount = 0;
    }

    public void SetToActive()
    {
        sprite.fillAmount = 1;
    }

    public IEnumerator FillTo(float from, float to, float duration, Easer ease)
    {
        float elapsed = 0.0f;
        float start = from;
        float range = to - from;

        while (elapsed < duration)
        {
            // MoveTowards clamps elapsed to duration, so the last step evaluates the curve at
            // exactly 1. For example, duration 1 with 0.4 s frames gives 0.4, 0.8, 1.0.
            elapsed = Mathf.MoveTowards(elapsed, duration, Time.deltaTime);
            sprite.fillAmount = start + range * ease(elapsed / duration);
            yield return 0;
        }

        // Snaps to the end value in case the curve does not reach 1, or the duration is zero and
        // the loop never ran.
        sprite.fillAmount = to;

        OnAnimOver();
    }

}
