/*
 * A serializable snapshot of a run: player and car transforms, money, time of day, day count,
 * drunk level, health, play time, distance and deaths. The constructor fills it only when the
 * active scene is "roadSide", reading each value from scene objects found by name. In any other
 * scene every field keeps its default of zero, false or null. loadOnStart and saveName are never
 * set here.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

[System.Serializable]
public class customData
{
   //data serializer

   public float health_; //playerhealth
   public Vector3 playerPos;
   public Quaternion playerRot;
   public Vector3 carPos;
   public Quaternion carRot;

   public float money_;

   public float time;

   public int days;

   public float drunkLevel_;

   public float timePlayed_;
   public float distanceTravelled_;
   public int timesDied_;


   public bool loadOnStart;
   public string saveName;
   
   public customData()
   {
       if (SceneManager.GetActiveScene().name == "roadSide") 
       {
            // These values are local, relative to each object's parent. GameObject.Find returns
            // null for a missing name, and the GetComponent call that follows then throws.
            playerPos = GameObject.Find("player").GetComponent<Transform>().localPosition;
            playerRot = GameObject.Find("player").GetComponent<Transform>().localRotation;
            carPos = GameObject.Find("sport_car_1_body").GetComponent<Transform>().localPosition;
            carRot = GameObject.Find("sport_car_1_body").GetComponent<Transform>().localRotation;

            money_ = GameObject.Find("Rahamäärä").GetComponent<moneyManager>().money;

            time = GameObject.Find("mainLight").GetComponent<timeManager>().t;

            health_ = GameObject.Find("player").GetComponent<health>().healthF;

            days = GameObject.Find("mainLight").GetComponent<timeManager>().day;

            drunkLevel_ = GameObject.Find("essential").GetComponent<drunkController>().drunkLevel;

            timePlayed_ = GameObject.Find("statsCanvas").GetComponent<statsManager>().t;
            distanceTravelled_ = GameObject.Find("statsCanvas").GetComponent<statsManager>().totalDistance;
            timesDied_ = GameObject.Find("player").GetComponent<health>().deaths;
       }
   }
}
