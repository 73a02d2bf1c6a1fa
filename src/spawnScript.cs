/*
 * spawnTimer waits a random time between minimum and maximum, then restarts itself on this object
 * with a 1–5 second range.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class spawnScript : MonoBehaviour
{
    void Update()
    {

    }

    public IEnumerator timer()
    {
        return null;
    }

    public IEnumerator spawnTimer(float minimum, float maximum)
    {
        yield return new WaitForSeconds(Random.Range(minimum, maximum));
        StartCoroutine(spawnTimer(1f, 5f));
    }
}
