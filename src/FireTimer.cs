/*
 * Counts down a time while shrinking three transforms in step with the fraction left and fading a
 * label from green to red, then vibrates, plays a sound and runs an optional callback. Sizes
 * cached in Awake are the full size for both the shrink and the regrow done by ResetTimer.
 * StopTimer ends a running countdown early through the interrupt flag.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;

public class FireTimer : SingletonComponent<FireTimer>
{
    public Transform fire;
    public Transform sparks;
    public Transform lights;

    public Text timerText;
    public AudioSource doneSound;

    /// <summary>
    /// Full-size scales taken once in Awake; Countdown multiplies them down toward zero and Reset
    /// multiplies them back up.
    /// </summary>
    private Vector3 fireScale;
    private Vector3 sparksScale;
    private Vector3 lightScale;

    private bool animating;
    private bool interrupt;

    protected override void Awake()
    {
        base.Awake();

        fireScale = fire.localScale;
        sparksScale = sparks.localScale;
        lightScale = lights.localScale;

        animating = false;
        interrupt = false;
    }

    public IEnumerator StartTimer(float time, UnityAction callback = null)
    {
        // A call made while a countdown runs returns at once without starting another.
        if(!animating)
            yield return StartCoroutine(Countdown(time, callback));
    }

    public void ResetTimer(float time, UnityAction callback = null)
    {
        StartCoroutine(Reset(time, callback));
    }

    public void StopTimer()
    {
        if(animating)
            interrupt = true;
    }

    private IEnumerator Countdown(float time, UnityAction callback = null)
    {
        animating = true;

        float fullTime = time;
        while(time > 0)
        {
            if(interrupt)
                break;

            timerText.text = ((int)time).ToString();
            // The fraction left drives both colour and scale: with 10 seconds, after 4 seconds it
            // is 0.6, so the transforms are at 60% size and the colour is 60% of the way from red
            // to green.
            timerText.color = Color.Lerp(Color.red, Color.green, time/fullTime);

            fire.localScale = fireScale * (time/fullTime);
            sparks.localScale = sparksScale * (time/fullTime);
            lights.localScale = lightScale * (time/fullTime);

            time -= Time.deltaTime;

            yield return null;
        }
        
        fire.localScale = Vector3.zero;
        sparks.localScale = Vector3.zero;
        lights.localScale = Vector3.zero;
        timerText.color = Color.clear;

        // An interrupted countdown still reaches this point, so stopping early also vibrates,
        // plays the sound and calls the callback.
        yield return null;

        Handheld.Vibrate();
        doneSound.Play();

        animating = false;
        interrupt = false;

        if(callback != null)
            callback();
    }

    private IEnumerator Reset(float time, UnityAction callback = null)
    {
        float currentTime = 0.0f;
        // With time 0 the loop is skipped and the transforms jump straight to full size.
        while(currentTime < time)
        {
            fire.localScale = fireScale * (currentTime/time);
            sparks.localScale = sparksScale * (currentTime/time);
            lights.localScale = lightScale * (currentTime/time);

            currentTime += Time.deltaTime;

            yield return null;
        }
        
        fire.localScale = fireScale;
        sparks.localScale = sparksScale;
        lights.localScale = lightScale;
        timerText.color = Color.clear;

        yield return null;

        if(callback != null)
            callback();
    }
}
