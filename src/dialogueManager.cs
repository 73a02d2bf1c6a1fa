/*
 * Shows a line of dialogue in a TextMeshPro label for a set number of seconds.
 */
using UnityEngine;
using TMPro;
using System.Collections;
using System.Collections.Generic;

public class dialogueManager : MonoBehaviour
{
    void Start()
    {
        dTxt = dTxtObj.GetComponent<TextMeshProUGUI>();
    }
    void Update()
    {
    }
    [SerializeField] TextMeshProUGUI dTxt;
    public GameObject dTxtObj;
    /// <summary>
    /// Callers must run this with StartCoroutine. If two runs overlap, the end of the first hides
    /// the second run's text early.
    /// </summary>
    public IEnumerator dialogueText(string text, float duration)
    {
        dTxt.enabled = true;
        dTxt.text = text;
        yield return new WaitForSeconds(duration);
        dTxt.enabled = false;
    }
}
