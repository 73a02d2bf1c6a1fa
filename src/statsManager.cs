/*
 * Every frame, updates three text fields with the unscaled time played, the distance the player
 * has moved, and a death count read from the health component.
 */
using UnityEngine;
using TMPro;

public class statsManager : MonoBehaviour
{
    public float t;

    string timePlayedTotal;

    private Vector3 lastPosition;
    public float totalDistance;
    
    public Transform player;

    public TextMeshProUGUI timeTxt,distanceTravelled,timesDied;

    public health health_;

    void Start()
    {
        lastPosition = player.localPosition;
    }

    // Update is called once per frame
    void Update()
    {
        // Unscaled time keeps counting while the game is paused at a time scale of zero.
        t += Time.unscaledDeltaTime;
        float time = t;

        float seconds = (int)(time % 60);
        time /= 60;
        float minutes = (int)(time % 60);
        time /= 60;
        float hours = (int)(time % 24);

        timePlayedTotal = "Time played: " + string.Format("{0}:{1}:{2}", hours.ToString("00"), minutes.ToString("00"), seconds.ToString("00"));

        // Distance is summed from one frame to the next using local positions, so Start must set
        // lastPosition before the first Update.
        var distance = Vector3.Distance(lastPosition, player.localPosition);
        totalDistance += distance;
            
            lastPosition = player.localPosition;

        timeTxt.text = timePlayedTotal;
        // The running total is halved and rounded before display, so 10 units shows as 5m.
        distanceTravelled.text = "Distance travelled: " + (Mathf.RoundToInt(totalDistance/2f)).ToString()  + "m" ;
        timesDied.text = "Times died: " + health_.deaths.ToString("00");
    }
}
