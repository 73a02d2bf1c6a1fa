using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class spawn : MonoBehaviour
{
    public GameObject spawnableChicken;
    [SerializeField]
    private drunkController dC;



    // Start is called before the first frame update
    void Start()
    {
        // The scene must contain an object named "player" with a drunkController.
        dC = GameObject.Find("player").GetComponent<drunkController>();
        StartCoroutine("spawnTimer");
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    IEnumerator spawnTimer()
    {
        Instantiate(spawnableChicken, new Vector3(-31, 16, -5), new Quaternion(0, 0, 0, 0));

        // The wait shrinks as drunkLevel grows: 0.5 gives 4 s, 2 gives 1 s.
        yield return new WaitForSeconds(2 / dC.drunkLevel);

        StartCoroutine("spawnTimer");
    }
}
