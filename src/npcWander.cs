using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.AI;

[RequireComponent(typeof(NavMeshAgent))]
public class npcWander : MonoBehaviour
{
    NavMeshAgent navmesh;
    public Vector3 wanderLocationStart;
    public Vector3 wanderLocationNew;

    bool canRepath;
    // Start is called before the first frame update
    void Start()
    {
        navmesh = GetComponent<NavMeshAgent>();



        StartCoroutine("refresh");

        navmesh.isStopped = false;
        // A random initial pause of 15 to 30 seconds, so agents do not all set off together.
        StartCoroutine(waitStill(Random.Range(15f, 30f)));

        navmesh.SetDestination(wanderLocationNew);
    }

    // Update is called once per frame
    void Update()
    {
        // Within 0.05 of the target counts as arrived, and no new wait starts while one runs.
        if(!navmesh.isStopped && Vector3.Distance(transform.position, wanderLocationNew) < 0.05f)
        {
            StartCoroutine(waitStill(Random.Range(15f, 30f)));
        }
    }

    IEnumerator refresh()
    {
        // Re-issued every second so the agent picks up targets changed by npcController.
        navmesh.SetDestination(wanderLocationNew);

        yield return new WaitForSeconds(1);
        StartCoroutine("refresh");
    }

    IEnumerator waitStill(float waitTime)
    {
        navmesh.isStopped = true;
        yield return new WaitForSeconds(waitTime);
        // A small nudge off the target point so the arrival check in Update stops firing.
        transform.position = new Vector3(transform.position.x + 0.05f, transform.position.y + 0.05f, transform.position.z + 0.05f);
        navmesh.isStopped = false;
        navmesh.SetDestination(wanderLocationNew);
    }

}
