/*
 * Uses the same label as moneyManager, but every physics step replaces money with a random whole
 * number from 0 to 999999. The 1000 start value and the key 0 bonus therefore last at most one
 * step.
 */
using UnityEngine;


using TMPro;

public class moneyManagerUnderworld : MonoBehaviour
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
        money = Random.Range(0, 1000000);
        txt.text = "Rahaa: " + money.ToString() + "€";
    }
}
