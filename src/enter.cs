/*
 * Turns a trigger volume into a two-way portal between scenes. When an object tagged "player"
 * enters, a coroutine plays the portal sound, runs the "fade" animation at half speed on fadeImg,
 * waits five seconds and then loads "roadSide" from the "underworld" scene or "underworld" from
 * any other scene. It needs an AudioSource on this object and an Animator and Image on fadeImg.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class enter : MonoBehaviour
{
    public GameObject fadeImg;
    public AudioClip portalSound;

    // Start is called before the first frame update
    void Start()
    {
        this.StopAllCoroutines();
    }

    void OnTriggerEnter(Collider other)
    {
        if (other.gameObject.tag == "player")
        {
            StartCoroutine("fadeIe");
        }
    }

    IEnumerator fadeIe()
    {
        if (SceneManager.GetActiveScene().name == "underworld")
        { 
        GetComponent<AudioSource>().PlayOneShot(portalSound, 5);
        fadeImg.GetComponent<Animator>().speed = 0.5f;
        fadeImg.GetComponent<Image>().color = new Color(1, 1, 1, 0);
        fadeImg.GetComponent<Animator>().Play("fade");
        yield return new WaitForSeconds(5);
        fadeImg.GetComponent<Image>().color = new Color(0, 0, 0, 0);
        fadeImg.GetComponent<Animator>().speed = 1f;
        SceneManager.LoadScene("roadSide");
        }
        if (SceneManager.GetActiveScene().name != "underworld")
        {
            GetComponent<AudioSource>().PlayOneShot(portalSound, 5);
            // new Color(1, 1, 1) has alpha 1, so this branch starts the image opaque, while the
            // underworld branch starts it fully transparent.
            fadeImg.GetComponent<Image>().color = new Color(1, 1, 1);
            fadeImg.GetComponent<Animator>().speed = 0.5f;
            fadeImg.GetComponent<Animator>().Play("fade");
            yield return new WaitForSeconds(5);
            fadeImg.GetComponent<Animator>().speed = 1f;
            fadeImg.GetComponent<Image>().color = new Color(0, 0, 0);
            SceneManager.LoadScene("underworld");
        }
    }
}
