/*
 * Destroys occluadableObject once no camera renders it. The first check comes after 0.5 s and
 * repeats every 0.5 s after that.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class isOccluded : MonoBehaviour
{
    void Start()
    {
        StartCoroutine(timer(0.5f));
    }
    IEnumerator timer(float waitTime)
    {
        yield return new WaitForSeconds(waitTime);
        // isVisible is true if any camera renders the object, the editor's scene view included.
        if (!occluadableObject.GetComponent<Renderer>().isVisible)
        {
            Destroy(occluadableObject);
            // The target is gone, so the checks end here.
            yield break;
        }
        StartCoroutine(timer(0.5f));
    }
    public GameObject playerCam;
    [SerializeField] bool isOccluded_;
    public GameObject occluadableObject;
}
