/*
 * Plays sound effects from audioClips through a pool of SourceObj objects and briefly lowers the
 * background music for each one. EnableBgAudioComponents must run first: it caches the AudioSource
 * of the object tagged bgm, which the ducking coroutine writes to, and sets
 * PersistentStaticVars.persistentStaticScript.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class PlayAudio : MonoBehaviour
{
    public GameObject[] SourceObj;
    public AudioClip[] audioClips;
    public static GameObject bgAudio;
    public static AudioSource bgAudioSource;
    float volHigh = 1f;
    float volLow = .6f;
   
    public void EnableBgAudioComponents()
    {
        bgAudio = GameObject.FindGameObjectWithTag("bgm");
        bgAudioSource = bgAudio.GetComponent<AudioSource>();
        PersistentStaticVars.persistentStaticScript = bgAudio.GetComponent<PersistentStaticVars>();
    }
    public void playAudioInstance(int clipNumber)
    {
        // Restarting the ducking keeps a single coroutine writing the music volume; it also stops
        // any other coroutine on this component.
        StopAllCoroutines();
        StartCoroutine(AdjustBgmLevlOnEffect());
       
        float volume = Random.Range(volLow, volHigh);
        AudioClip clip = audioClips[clipNumber];
        // The first object without an AudioSource gets one added; otherwise the first idle source
        // plays. If all are busy, the effect is dropped.
        foreach (GameObject obj in SourceObj)
        {
            AudioSource source = obj.GetComponent<AudioSource>();
            if (!source)//no audio attached
            {
                AudioSource audio = obj.AddComponent<AudioSource>();
                audio.PlayOneShot(clip,volume);
                break;
            }
            else
            {
                if (!source.isPlaying)
                {
                   source.PlayOneShot(clip,volume);
                    break;
                }
            }
        }
    }
    /// <summary>
    /// Volume drops from 0.4 to 0.3 within about 0.01 s, holds for 0.3 s, then rises to 0.5 over
    /// 0.2 s and stays there.
    /// </summary>
    IEnumerator AdjustBgmLevlOnEffect()
    {
        float startvalue = 0.5f, endValue = 0.3f, timeToINcrease = .01f, t = 0f,middleValue = 0.4f;
       
        while (t < 1f)
        {
            t += (Time.deltaTime / timeToINcrease);
            bgAudioSource.volume = Mathf.Lerp(middleValue, endValue, t);
            yield return null;
        }
        t = 0;
        timeToINcrease = 0.2f;
        yield return new WaitForSeconds(.3f);
        while (t < 1f)
        {
            t += (Time.deltaTime / timeToINcrease);
            bgAudioSource.volume = Mathf.Lerp(endValue,startvalue , t);
            yield return null;
        }
    }
    IEnumerator AdjustBgmLevlOnEffect1()
    {
        bgAudioSource.volume = 0.3f;
        yield return new WaitForSeconds(1f);
        bgAudioSource.volume = 1f;
    }
    public void PlayBackGroudAudio()
    {
    }
}
