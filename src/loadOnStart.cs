/*
 * Every 0.1 seconds, checks the loadOnStart flag in the customData of the loadSave on the
 * "essential" object. Once the flag is set, it loads "customData" and deactivates this object,
 * which stops the polling coroutine.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class loadOnStart : MonoBehaviour
{

    public customData customData;

    // Start is called before the first frame update
    void Start()
    {
        StartCoroutine("check");
    }

    IEnumerator check()
    {
        if (GameObject.Find("essential").GetComponent<loadSave>().customData.loadOnStart == true)
        {
            
            customData = BayatGames.SaveGameFree.SaveGame.Load<customData>("customData", new customData());
            this.gameObject.SetActive(false);
        }
        yield return new WaitForSeconds(0.1f);
        StartCoroutine("check");
    }
   
}
