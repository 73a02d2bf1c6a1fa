/*
 * Every 5 to 10 seconds, spawns one copy each of spawnable and spawnable0 near x 20 at height 5.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class menuSpawner : MonoBehaviour
{
    public GameObject spawnable;
    public GameObject spawnable0;
    void Start()
    {
        StartCoroutine("spawnTimer");
    }

    void Update()
    {
        
    }
    IEnumerator spawnTimer()
    {
        // The integer Range excludes its max, so x is 20 to 23 (20 to 21 for the second prefab)
        // and z is -1 or 0. The four random parts go straight into the Quaternion constructor.
        Instantiate(spawnable, new Vector3(Random.Range(20,24), 5f, Random.Range(-1,1)), new Quaternion(Random.Range(0f,360f),Random.Range(0f,360f),Random.Range(0f,360f),Random.Range(0f,360f)));
        Instantiate(spawnable0, new Vector3(Random.Range(20,22), 5f, Random.Range(-1,1)), new Quaternion(Random.Range(0f,360f),Random.Range(0f,360f),Random.Range(0f,360f),Random.Range(0f,360f)));
        yield return new WaitForSeconds(Random.Range(5f, 10f));
        StartCoroutine("spawnTimer");
    }
}
