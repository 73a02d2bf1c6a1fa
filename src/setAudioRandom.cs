/*
 * Plays this object's AudioSource after a random 20–120 second wait, then schedules a new random
 * wait.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class setAudioRandom : MonoBehaviour
{
    AudioSource aSrc;
    void Start()
    {
        aSrc = GetComponent<AudioSource>();
        StartCoroutine(randomSoundTimer(Random.Range(20f, 120f)));
    }

    IEnumerator randomSoundTimer(float randomTime)
    {
        yield return new WaitForSeconds(randomTime);
        aSrc.Play();
        StartCoroutine(randomSoundTimer(Random.Range(20f, 120f)));
    }
}
