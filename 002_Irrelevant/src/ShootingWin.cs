using UnityEngine;
/// <summary>
/// Shooting win.
/// For making testing simpler, it allows you to put a number of targets. When the 
/// targets are dead, it loads into a new level. 
/// </summary>
public class ShootingWin : MonoBehaviour 
{

    public int NumberOfEnemies;
    private int EnemiesAlive;

    private bool levelFinished = false;

    public string NextLevel = string.Empty;

    // Use this for initialization
    void Start()
    {
        this.EnemiesAlive = this.NumberOfEnemies;
    }

    //have this called whenever a new enemy dies
    void OnEnemyDie()
    {
        Debug.Log("On Enemy Die Called!!");
        this.EnemiesAlive--;
        // Uses <= so extra deaths past zero keep the level finished rather than undoing it.
        if (EnemiesAlive <= 0)
        {
            this.levelFinished = true;
        }
    }

    void OnGUI()
    {
        if(this.levelFinished)
        {
            if ( GUI.Button(new Rect( 200 , 300 , 300 , 25 ) , "Level Finished! Touch here to proceed" ))
            {
                Application.LoadLevel( this.NextLevel );            
            }
        }        
    }
}
