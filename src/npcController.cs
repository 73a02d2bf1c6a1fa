/*
 * Assigns wander targets to a list of NPCs that each carry an npcWander component. At start it
 * records each NPC's position, then sets random targets near the NPCs' current positions again
 * every 15 to 60 seconds.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class npcController : MonoBehaviour
{
    public List<GameObject> npcs = new List<GameObject>();


    // Start is called before the first frame update
    void Start()
    {
        // The coroutine runs up to its first wait before the loop below, so the first targets are
        // set before the start positions are recorded.
        StartCoroutine("setWanderDirections");

        npcs.ToArray();

        for (int i = 0; i < npcs.Count; i++)
        {
            npcs[i].gameObject.GetComponent<npcWander>().wanderLocationStart = npcs[i].gameObject.transform.position;
        }
    }

    IEnumerator setWanderDirections()
    {
        for (int i = 0; i < npcs.Count; i++)
        {
            // The integer Random.Range excludes its upper bound. Each axis therefore gains 0 to 9,
            // so a target always lies at or above the current position on x, y and z.
            npcs[i].gameObject.GetComponent<npcWander>().wanderLocationNew = new Vector3(npcs[i].gameObject.transform.position.x + Random.Range(0, 10), 
                npcs[i].gameObject.transform.position.y + Random.Range(0, 10), npcs[i].gameObject.transform.position.z + Random.Range(0, 10));
        }

        yield return new WaitForSeconds(Random.Range(15f, 60f));
        // Each pass starts a fresh coroutine after its wait, which keeps the cycle running
        // indefinitely.
        StartCoroutine("setWanderDirections");
    }
}
