/*
 * Every 0.5 s, shows drunkLevel as a percentage label, and loads the "underWorld" scene when that
 * figure is exactly 100.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine.SceneManagement;
using UnityEngine;
using UnityEngine.UI;
using TMPro;

public class känninMäärä : MonoBehaviour
{
    void Start()
    {
        StartCoroutine(timer(0.5f));
    }
    private void Update() 
    {
        // The figure must be exactly 100: drunkLevel 0.5 gives 100 and loads, but 0.6 gives 120
        // and does not.
        if (känninMäärä_ == 100)
        {
            SceneManager.LoadScene("underWorld");
        }     
    }
    public TextMeshProUGUI txt;
    public drunkController dC;
    [SerializeField] float känninMäärä_;

    IEnumerator timer(float waitTime)
    {
        if (dC.drunkLevel > 0f)
        {
        // The figure updates only while drunkLevel is above 0, so it keeps its last value after
        // the text is cleared.
        känninMäärä_ = Mathf.Round(dC.drunkLevel * 200f);
        txt.text = "Humalatila: " + känninMäärä_.ToString() + "%";
        } 
        else
        {
            txt.text = "";
        }
        yield return new WaitForSeconds(waitTime);
        StartCoroutine(timer(0.5f));
    }
}
