/*
 * Adds amount to points after each wait and writes the total to the TextMeshPro label on this
 * object. The wait shortens as the player's drunk level rises.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using TMPro;

public class pisteetManageri : MonoBehaviour
{
    [SerializeField]
    private TextMeshProUGUI pointsTxt;
    public float waitTime;
    public float amount;

    public float points;

    private drunkController dC;

    void Start()
    {
        // Requires a scene object named "player" that carries a drunkController.
        dC = GameObject.Find("player").GetComponent<drunkController>();
        pointsTxt = GetComponent<TextMeshProUGUI>();
        amount = 1;
        waitTime = 1.05f;

        StartCoroutine("pointsCoroutine");
    }

    IEnumerator pointsCoroutine()
    {
        // With waitTime 1.05 and drunkLevel 0.2, the wait is 0.65 s; at a drunk level of 0.525 or
        // more it reaches zero.
        yield return new WaitForSeconds(waitTime - dC.drunkLevel * 2);
        points += amount;
        pointsTxt.text = "Pisteet: " + points.ToString();

        StartCoroutine("pointsCoroutine");
    }
}
