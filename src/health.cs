using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;

/// <summary>
/// Health starts at 100. A rounded value of 0 or below counts a death and refills health.
/// </summary>
public class health : MonoBehaviour
{

    bool dmgCool;
    public float healthF;
    Animator flashAnim;
    Animator camPivotAnimator;
    public int deaths;
    void Start()
    {
        healthF = 100f;
        camPivotAnimator = GameObject.Find("campivot").GetComponent<Animator>();
        flashAnim = GameObject.Find("hurtImg").GetComponent<Animator>();
    }
    void Update()
    {
        // A rounded 0 or below counts as a death, so health driven negative counts too.
        if (Mathf.RoundToInt(healthF) <= 0)
        {
            deaths += 1;
            healthF = 100f;
        }
        }
    public void takeDmg(float amount)
    {
        // While the 0.5 s cooldown runs, further damage is dropped.
        if (!dmgCool)
        {
        flashAnim.Play("damageFlash");
        camPivotAnimator.Play("takeDamage");
        StartCoroutine("damageCooldown");
        healthF -= amount;
        Debug.Log("ouch " + healthF.ToString());
        }
    }
    IEnumerator damageCooldown()
    {
        dmgCool = true;
        yield return new WaitForSeconds(0.5f);
        dmgCool = false;
    }
}
