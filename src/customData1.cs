/*
 * A serializable save record with the run snapshot, settings slots, and a notFirstSave flag. The
 * constructor fills the snapshot from scene objects found by name, and only when the active scene
 * is "roadSide". The settings fields, loadOnStart and saveName are never set here, and outside
 * "roadSide" every field stays at its default.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

[System.Serializable]
public class customData1
{
   //data serializer
   public bool notFirstSave;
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
   
   public customData1()
   {
       if (SceneManager.GetActiveScene().name == "roadSide") 
       {
            // Local values are relative to each object's parent. A missing object name leaves
            // GameObject.Find returning null, so the chained GetComponent throws.
            playerPos = GameObject.Find("player").GetComponent<Transform>().localPosition;
            playerRot = GameObject.Find("player").GetComponent<Transform>().localRotation;
            carPos = GameObject.Find("sport_car_1_body").GetComponent<Transform>().localPosition;
            carRot = GameObject.Find("sport_car_1_body").GetComponent<Transform>().localRotation;
            // notFirstSave becomes true only when this constructor captured "roadSide". A record
            // built anywhere else keeps false.
            notFirstSave = true;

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
