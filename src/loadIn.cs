/*
 * Plays the "fadeReverse" animation on the fade image when the scene starts.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class loadIn : MonoBehaviour
{
    public GameObject fadeImgR;
    void Start()
    {
        fadeImgR.GetComponent<Animator>().Play("fadeReverse");
    }
    void Update()
    {
    }
}
