/*
 * At start, reads the Lvl6_3_Seq8 collectible flags. For each flag that is 0, it sets that
 * section's doors and deactivates its main trigger (red, green and blue only), its trigger group
 * and the shared camSpanGroup. Flags that are not 0 leave the scene objects as they are.
 */
using UnityEngine;

public class ObjectStatusControllerScript : MonoBehaviour {

    public GameSequence currentSequence;
    private Lvl6_3_Seq8 seq8;

    public GameObject mainBuildingDoors;

    public GameObject redControlDoor;
    public GameObject redSectionDoors;

    public GameObject greenSectionDoors;

    public GameObject blueControlDoor;
    public GameObject blueSectionDoors;

    public GameObject bagControlDoor;
    public GameObject bagSectionDoors;

    public GameObject finalDoor;
	
	public GameObject redSectionMainTrigger;
	public GameObject greenSectionMainTrigger;
	public GameObject blueSectionMainTrigger;
	
	public GameObject camSpanGroup;
	public GameObject redTriggerGroup;
	public GameObject greenTriggerGroup;
	public GameObject blueTriggerGroup;
	public GameObject bagTriggerGroup;
	
    private ObjectStatusMap objectMap;
    private bool doorCheckDone = false;

	// Use this for initialization
	void Start () {

        seq8 = currentSequence as Lvl6_3_Seq8;
        // objectMap refers to the same ObjectStatusMap held by seq8, so it sees the values
        // ObjectSequenceControllerScript wrote there.
        objectMap = seq8.objectList;

        ExecuteOnce();
	}
    
	// Update is called once per frame
	void FixedUpdate () {
	
	}

    /// <summary>
    /// Runs once from Start, so later flag changes do not update the doors.
    /// </summary>
    private void ExecuteOnce()
    {
        Debug.Log("Collection Status-: RED: " + objectMap.red + " GREEN: " + objectMap.green + " BLUE: " + objectMap.blue + " BAG: " + objectMap.bag);

        if (objectMap.red == 0)
        {
            redSectionDoors.SetActiveRecursively(true);
            redControlDoor.SetActiveRecursively(true);
			redSectionMainTrigger.SetActiveRecursively(false);
			// Any single zero flag is enough to turn camSpanGroup off.
			camSpanGroup.SetActiveRecursively(false);
			redTriggerGroup.SetActiveRecursively(false);
        }

        // Green has no control door field, so only its section doors are activated.
        if (objectMap.green == 0)
        {
            greenSectionDoors.SetActiveRecursively(true);
			greenSectionMainTrigger.SetActiveRecursively(false);
			camSpanGroup.SetActiveRecursively(false);
			greenTriggerGroup.SetActiveRecursively(false);
        }

        if (objectMap.blue == 0)
        {
            blueControlDoor.SetActiveRecursively(true);
            blueSectionDoors.SetActiveRecursively(true);
            blueSectionMainTrigger.SetActiveRecursively(false);
            camSpanGroup.SetActiveRecursively(false);
			blueTriggerGroup.SetActiveRecursively(false);
        }

        if (objectMap.bag == 0)
        {
            bagControlDoor.SetActiveRecursively(true);
			// Unlike the other sections, the bag's section doors are deactivated rather than
			// activated.
			bagSectionDoors.SetActiveRecursively(false);
			camSpanGroup.SetActiveRecursively(false);
			bagTriggerGroup.SetActiveRecursively(false);
        }
    }
}
