/*
 * Lets .NET binary serialization store Vector3 values by writing their x, y and z floats under
 * those names and rebuilding a Vector3 from them.
 */
using UnityEngine;
using System.Runtime.Serialization.Formatters.Binary;
using System.Runtime.Serialization;
using System;
using TMPro;
using UnityEngine.Audio;


[Serializable]
public class vector3Save : ISerializationSurrogate {
 // method to serialize a Vector3 object
  public void GetObjectData(System.Object obj, 
     SerializationInfo info, StreamingContext context) {
     Vector3 v3 = (Vector3)obj;
      info.AddValue("x", v3.x);
     info.AddValue("y", v3.y);
       info.AddValue("z", v3.z);}
	   
  // method to deserialize a Vector3 object
  public System.Object SetObjectData(System.Object obj,  
     SerializationInfo info, StreamingContext context, 
     ISurrogateSelector selector) {
     // Vector3 is a struct, so the unboxed copy is filled in and then boxed again as the returned
     // object.
     Vector3 v3 = (Vector3)obj;
      v3.x = (float)info.GetValue("x", typeof(float));
      v3.y = (float)info.GetValue("y", typeof(float));
       v3.z = (float)info.GetValue("z", typeof(float));
    obj = v3;
     return obj;}}
