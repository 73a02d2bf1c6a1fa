/*
 * Handles the main menu through a ray from the main camera through the mouse cursor, up to 10
 * units. Space pushes any hit Rigidbody along −x. Hovering the "Aloita3D" object darkens textMat's
 * front-face color, refreshes save names through loadSave, and a click opens saveLoadCanvas. Any
 * other hit restores the grey color.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;

public class rayCastButtons : MonoBehaviour
{
    public Material textMat;

    public GameObject textStart;

    Rigidbody rb;

    public GameObject fadeImg;

    public Scene startscene;

    public loadSave loadSave;

    public GameObject saveLoadCanvas;

    void Start()
    {
        rb = textStart.GetComponent<Rigidbody>();
    }

    // Update is called once per frame
    void Update()
    {
        RaycastHit hit;


        // When the ray hits nothing, the material keeps whatever color it was last given.
        if (Physics.Raycast(Camera.main.ScreenPointToRay(Input.mousePosition), out hit, 10f))
        {
            if (Input.GetKeyDown(KeyCode.Space) && hit.collider.gameObject.GetComponent<Rigidbody>() != null)
            {
                hit.collider.gameObject.GetComponent<Rigidbody>().AddForce(new Vector3(-250, 0, 0));
            }

            if (hit.collider.CompareTag("Aloita3D"))
            {
                // "frontFaceClr" is the shader property name; black marks the hovered state.
                textMat.SetColor("frontFaceClr", new Color(0, 0, 0, 1));

                if (Input.GetMouseButtonDown(0))
                {
                    saveLoadCanvas.SetActive(true);
                }
                // Runs every frame while hovering, not only on click.
                loadSave.SetSaveNames();
            }
            else if (!hit.collider.CompareTag("Aloita3D"))
            {
                // 100/255f gives about 0.39 per channel, a mid grey.
                textMat.SetColor("frontFaceClr", new Color(100 / 255f, 100 / 255f, 100 / 255f, 1));
            }
        }
    }

    private IEnumerator animTimer()
    {
        GetComponentInParent<Animator>().Play("camMove");
        yield return new WaitForSeconds(2.5f);
        fadeImg.GetComponent<Animator>().Play("fade");
        yield return new WaitForSeconds(2.5f);
        SceneManager.LoadScene("roadSide");
    }
}
