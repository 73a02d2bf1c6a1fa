using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;

/// <summary>
/// Health starts at 100. A rounded value of exactly 0 counts a death and refills health.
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
        // Only a rounded 0 counts as a death, so damage of 5 from 100 hits it, but health driven
        // negative skips it.
        if (Mathf.RoundToInt(healthF) == 0)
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
