/*
 * A serializable save record with the run snapshot (transforms, money, time, day, drunk level,
 * health, stats) plus slots for quality, full screen, mouse sensitivity, render scale and upscale
 * filter mode. The constructor fills only the run snapshot, and only while "roadSide" is the
 * active scene. The settings fields, loadOnStart and saveName keep their defaults unless other
 * code assigns them.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

[System.Serializable]
public class customData0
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

   public string quality;

   public bool isFullScreen;

   public float mouseSens;

   public bool loadOnStart;

   public float renderScale_;
   public int upscalefiltermode;
   public string saveName;
   
   public customData0()
   {
       if (SceneManager.GetActiveScene().name == "roadSide") 
       {
            // Positions and rotations are local, relative to each object's parent. Every lookup
            // uses GameObject.Find with an exact name, so a renamed or absent object makes this
            // constructor throw.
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
