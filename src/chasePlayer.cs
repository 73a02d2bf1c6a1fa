/*
 * An enemy that walks after the object named "player" with a NavMeshAgent and bites it while the
 * player is inside its trigger. The destination is refreshed every physics step. The enemy
 * destroys itself once healthAmount, which starts at 20 and is public, drops below 1.
 */
using UnityEngine;
using UnityEngine.AI;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using System.Collections;

public class chasePlayer : MonoBehaviour
{

    void Start()
    {
        healthAmount = 20f;
        player = GameObject.Find("player").GetComponent<Transform>();
        agent = GetComponent<NavMeshAgent>();
        agent.SetDestination(player.position);
        agent.isStopped = false;
        anim = GetComponent<Animator>();
        healthScript = GameObject.Find("player").GetComponent<health>();
    }

    void FixedUpdate()
    {
        // Re-targeting every step keeps the path on the player as it moves.
        agent.SetDestination(player.position);
        if (healthAmount < 1f) 
        {
        Destroy(this.gameObject);            
        }
    }
    void Update()
    {
    }

    [SerializeField]NavMeshPath path;
    [SerializeField]Transform player;
    [SerializeField]NavMeshAgent agent;
    [SerializeField] Animator anim;
    [SerializeField] bool isClosePlayer;
    [SerializeField] health healthScript;
    [SerializeField] public float healthAmount;
    void OnTriggerEnter(Collider other) 
    {
       if (other.gameObject.CompareTag("player")) 
        {
        isClosePlayer = true;
        // Each attack plays "Eat" and deals 5 damage through health.takeDmg. It repeats every 0.5
        // s for as long as isClosePlayer stays true. The health script's own 0.5 s cooldown can
        // swallow a hit that lands inside it.
        StartCoroutine("attackTimer");
        }        
    }
    void OnTriggerExit(Collider other) 
    {
    if (isClosePlayer && other.gameObject.CompareTag("player")) 
        {
            isClosePlayer = false;
        }        
    }
    IEnumerator attackTimer()
    {
        anim.Play("Eat");
        healthScript.takeDmg(5f);
        yield return new WaitForSeconds(0.5f);
        if (isClosePlayer) 
        {            
            StartCoroutine("attackTimer");
        }
    }
}
