/*
 * Counts enemy deaths sent through OnEnemyDie, starting from NumberOfEnemies. It keeps
 * SylvesterTrigger and its children inactive from Start until the count drops to zero or below.
 * EnemiesAlive is public but is overwritten in Start.
 */
using UnityEngine;

public class SylvesterSpawn : MonoBehaviour 
{

    public int NumberOfEnemies;
    public int EnemiesAlive;
    private bool TriggerSylvester;

    public GameObject SylvesterTrigger;

    // Use this for initialization
    void Start()
    {
        this.EnemiesAlive = this.NumberOfEnemies;
        if (SylvesterTrigger != null)
        {
            SylvesterTrigger.SetActiveRecursively(false);
        }
    }

    //have this called whenever a new enemy dies
    void OnEnemyDie()
    {
        Debug.Log("Sylvester OnEnemyDie called!!");

        this.EnemiesAlive--;
        // With NumberOfEnemies = 3, the third call activates the trigger. A value of 0 or less
        // still waits for the first call.
        if (EnemiesAlive <= 0)
        {
            if(SylvesterTrigger != null)
            {
                SylvesterTrigger.SetActiveRecursively(true);
            }
        }
    }
}
