/*
 * Shows each collectible whose flag is 1 in the Lvl6_3_Seq8 objectList. Every physics step it
 * checks which collectibles are still active and zeroes the flag of each inactive one. When none
 * remain active, it ends currentSequence if shouldEndSequence is set and then deactivates itself.
 * ObjectStatusMap and CCTV_StatusMap are serializable holders, written and read by key name
 * through ISerializable, for those flags and for camera IDs.
 */
using UnityEngine;

public class ObjectSequenceControllerScript : MonoBehaviour {

    public bool shouldEndSequence = false;
    public GameSequence currentSequence;
    /// <summary>
    /// Start needs currentSequence to be a Lvl6_3_Seq8; otherwise the as cast leaves seq8 null.
    /// </summary>
    private Lvl6_3_Seq8 seq8;
    /// <summary>
    /// Order is fixed by index: 0 red, 1 green, 2 blue, 3 bag. Start and CheckForActiveObjects both
    /// rely on it, and Start needs at least four entries.
    /// </summary>
    public GameObject[] objList;
	// Use this for initialization
	void Start () {
        seq8 = currentSequence as Lvl6_3_Seq8;

        // Only a flag of exactly 1 activates an object; any other value leaves it untouched.
        if (seq8.objectList.red == 1)
        {
            objList[0].SetActiveRecursively(true);
            objList[0].active = true;
        }
        if (seq8.objectList.green == 1)
        {
            objList[1].SetActiveRecursively(true);
            objList[1].active = true;
        }
        if (seq8.objectList.blue == 1)
        {
            objList[2].SetActiveRecursively(true);
            objList[2].active = true;
        }
        if (seq8.objectList.bag == 1)
        {
            objList[3].SetActiveRecursively(true);
            objList[3].active = true;
        }
      
	}
	
	// Update is called once per frame
	void FixedUpdate () {
        // Zeroed flags are written into seq8.objectList, so a later Start that reads the same list
        // leaves those objects hidden.
        if (!CheckForActiveObjects())
        {
            Debug.Log("all Objects Dead");
            if (shouldEndSequence)
            {
                currentSequence.TriggerSequenceEnd(true);
            }

            // Deactivating this object stops FixedUpdate, so the sequence end is triggered only
            // once.
            gameObject.SetActiveRecursively(false);
        } 
        
        	
	}



    private bool CheckForActiveObjects()
    {
        bool flag = false;
        // Example: if red is inactive and green is active, red is set to 0, the method returns
        // true, and FixedUpdate keeps checking.
        for (int i = 0; i < objList.Length; i++)
        {
           
            if (!objList[i].active)
            {
                if (i == 0)
                {
                    seq8.objectList.red = 0;
                }
                if (i == 1)
                {
                    seq8.objectList.green = 0;
                }
                if (i == 2)
                {
                    seq8.objectList.blue = 0;
                }
                if (i == 3)
                {
                    seq8.objectList.bag = 0;
                }
            }
            // flag becomes true if any object is active; an empty objList returns false.
            flag |= objList[i].active;
        }
        return flag;
    }

    private void ManageMessage()
    {
    }
}
/// <summary>
/// One int per collectible. ObjectSequenceControllerScript shows an object for 1 and writes 0 once
/// the object is no longer active.
/// </summary>
[System.Serializable]
  public class ObjectStatusMap : System.Runtime.Serialization.ISerializable
    {
        public int red = 0;
        public int green = 0;
        public int blue = 0;
        public int bag = 0;

        // Setup the object
        public ObjectStatusMap()
        {
            red = 0;
            green = 0;
            blue =0;
            bag = 0;
        }

        // Setup the object, and deserialize it from the stored object
        public ObjectStatusMap(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext ctxt)
        {
            // The keys must match the names used in GetObjectData, or GetValue throws.
            red = (int)info.GetValue("red", typeof(int));
            green = (int)info.GetValue("green", typeof(int));
            blue = (int)info.GetValue("blue", typeof(int));
            bag = (int)info.GetValue("bag", typeof(int));
        }


        // This function is called when serializing the object to a file
        public void GetObjectData(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext ctxt)
        {
            info.AddValue("red", red);
            info.AddValue("green", green);
            info.AddValue("blue", blue);
            info.AddValue("bag", bag);
        }
    }
    
    /// <summary>
    /// Holds camera IDs in the same order as CCTVcamStateManagerScript.CamList; camList stays null
    /// until it is assigned.
    /// </summary>
    [System.Serializable]
  public class CCTV_StatusMap : System.Runtime.Serialization.ISerializable
    {
        public int[] camList;
		
        // Setup the object
        public CCTV_StatusMap()
        {
        }
		
        // Setup the object, and deserialize it from the stored object
        public CCTV_StatusMap(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext ctxt)
        {
			camList = (int[])info.GetValue("camList", typeof(int[]));
        }


        // This function is called when serializing the object to a file
        public void GetObjectData(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext ctxt)
        {
            // Stores the array under "camList", which the deserializing constructor reads back.
            info.AddValue("camList", camList);
        }
    }
