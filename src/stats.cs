/*
 * Counts elapsed scaled game time and writes it every frame to the text component on the same
 * object.
 */
using UnityEngine;
using TMPro;

public class stats : MonoBehaviour
{
    [SerializeField] private float t;
    TextMeshProUGUI timeTxt;
    string timePlayedTotal;
    void Start()
    {
        timeTxt = GetComponent<TextMeshProUGUI>();
    }

    // Update is called once per frame
    void Update()
    {
        t += Time.deltaTime;
        float time = t;

        // Whole seconds, minutes and hours are taken off in turn, so 3725 s shows as 01:02:05, and
        // hours wrap after 24.
        float seconds = (int)(time % 60);
        time /= 60;
        float minutes = (int)(time % 60);
        time /= 60;
        float hours = (int)(time % 24);

        timePlayedTotal = "Time played: " + string.Format("{0}:{1}:{2}", hours.ToString("00"), minutes.ToString("00"), seconds.ToString("00"));
        timeTxt.text = timePlayedTotal;
    }
}
