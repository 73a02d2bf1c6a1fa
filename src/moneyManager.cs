/*
 * Holds the player's money, starting at 1000, and adds 100 each time key 0 is pressed. The label
 * "Rahaa: …€" is rewritten every physics step. customData reads money from this component.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using TMPro;

public class moneyManager : MonoBehaviour
{


   [SerializeField] TextMeshProUGUI txt;
   public float money;
    void Start()
    {
        money = 1000f;
        txt = GetComponent<TextMeshProUGUI>();
        txt.text = "Rahaa: " + money.ToString() + "€";
    }

    void Update()
    {
        if (Input.GetKeyDown(KeyCode.Alpha0))
        {
            money += 100f;
        }

    }
    void FixedUpdate()
    {
        txt.text = "Rahaa: " + money.ToString() + "€";
    }
}
