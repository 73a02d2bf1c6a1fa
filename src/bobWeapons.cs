/*
 * Looks up the headbob on the object named "Camera" at start and keeps it in hb.
 */
using UnityEngine;
using UnityEngine.UI;

public class bobWeapons : MonoBehaviour
{
    void Start()
    {
        hb = GameObject.Find("Camera").GetComponent<headbob>();
    }

    void Update()
    {
     
    }

    [SerializeField] headbob hb;
}
