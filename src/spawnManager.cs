/*
 * Finds spawnScript on the object named "player" and runs its spawnTimer here, with the first wait
 * fixed at one second.
 */
using UnityEngine;

public class spawnManager : MonoBehaviour
{
    public spawnScript spawnScript_;
    void Start()
    {
        spawnScript_ = GameObject.Find("player").GetComponent<spawnScript>();
        StartCoroutine(spawnScript_.spawnTimer(1f, 1f));
    }

    // Update is called once per frame
    void Update()
    {

    }
}
