/*
 * Plays ambient sound from a source that moves at random. Outside the "underworld" scene, a
 * self-restarting birdSong coroutine picks a bird clip every 3 to 5 seconds. In "underworld",
 * hellClips picks one of four hell clips every 30 to 44 seconds instead. Each round first moves
 * the object to a random point, so the sound comes from a new place. Outside "underworld", Update
 * ties the volume to tm.ft, so tm must be assigned in those scenes.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using UnityEngine.AI;
using System.Collections;

public class birdEngine : MonoBehaviour
{
    AudioSource aSource;
    public timeManager tm;
    public AudioClip birdClip1;
    public AudioClip birdClip2;
    public AudioClip birdClip3;
    public AudioClip hellClip2;
    public AudioClip hellClip4;
    public AudioClip hellClip5;
    public AudioClip hellClip6;
    public int _random;
    void Start()
    {
        // Clears any coroutine chains still running on this component before the new one starts.
        StopAllCoroutines();
        aSource = GetComponent<AudioSource>();
        if (SceneManager.GetActiveScene().name == "underworld") 
        {
            StartCoroutine("hellClips");
            // All four hell clips start together once on entry, on top of the first clip that
            // hellClips chooses.
            aSource.PlayOneShot(hellClip2,5f);
            aSource.PlayOneShot(hellClip4,5f); 
            aSource.PlayOneShot(hellClip5,5f); 
            aSource.PlayOneShot(hellClip6,5f);            
        } else
        {
            StartCoroutine("birdSong");
        }
    }


    void Update()
    {
        if (SceneManager.GetActiveScene().name != "underworld") 
        {
            // The volume is recomputed every frame, e.g. tm.ft 0.5 gives 0.05; the PlayOneShot
            // volume scale multiplies on top of it.
            aSource.volume = 0.1f * tm.ft;
        } 
    }
    IEnumerator birdSong()
    {
        transform.position = new Vector3(Random.Range(-80, 250), Random.Range(10f, 15f), Random.Range(250, -140));
        _random = Random.Range(2, 4);
        if (_random == 2) 
        {
            aSource.PlayOneShot(birdClip2);
        }
        if (_random == 3)
        {
            aSource.PlayOneShot(birdClip3);
            // Two independent 1-in-9 draws must both land on 6, so the hell clip plays about once
            // per 81 birdClip3 rounds.
            if (Random.Range(1,10) == 6 && Random.Range(1,10) == 6)
            {
                aSource.PlayOneShot(hellClip2,5f);
            }
        }
        // The integer overload excludes its max, so the wait is 3, 4 or 5 whole seconds.
        yield return new WaitForSeconds(Random.Range(3, 6));
        // Each round starts the next as a new coroutine, and the current one then ends.
        StartCoroutine("birdSong"); 
    }
    IEnumerator hellClips()
    {
        transform.position = new Vector3(Random.Range(-80, 250), Random.Range(10f, 15f), Random.Range(250, -140));
        // Yields 2 to 5, one value for each hell clip below.
        _random = Random.Range(2, 6);
        if (_random == 2) 
        {
            aSource.PlayOneShot(hellClip2,5f);
        }
        if (_random == 3)
        {
            aSource.PlayOneShot(hellClip4,5f);
        }
        if (_random == 4)
        {
            aSource.PlayOneShot(hellClip5,5f);
        }
        if (_random == 5)
        {
            aSource.PlayOneShot(hellClip6,5f);
        }
        // The integer overload gives 30 to 44 whole seconds between hell clips.
        yield return new WaitForSeconds(Random.Range(30, 45));
        StartCoroutine("hellClips"); 
    }
}
