/*
 * Runs a stretch in which a dummy runs to a spawn point and the real sylvester object then takes
 * its place. The sequence succeeds when that object's Ai_Shoot_Reload raises OnIsDead.
 * SequenceStart subscribes the handler, draws the weapon and enables firing. Update steps through
 * subSequence: at step 1 it places the dummy and starts an iTween move. iTween's completion
 * callback raises the value to 3, and step 3 swaps the dummy for the real object.
 */
using UnityEngine;
using System.Collections;

public class Lvl6_1_Seq18 : TPSGameplaySequence {

	public float m_standUpDelay = 1.00f;
    public float m_timeToRun = 2.50f;
    public GameObject sylvester;
	
    public GameObject sylvesterDummy;
    public Transform sylvesterSpawn;

    private PlayerState _state;

	/// <summary>
	/// subSequence stages: 1 starts the run, 2 waits for the move, 3 swaps in the real object, 4
	/// and above do nothing.
	/// </summary>
	private int subSequence = 1;

    #region ISequence Members
    public override void SequenceStart(SequenceData a_seqData) {
        base.SequenceStart(a_seqData);
        // The handler is added on every SequenceStart and is not removed in this class.
        sylvester.GetComponent<Ai_Shoot_Reload>().OnIsDead += new System.EventHandler(HandleOnIsDead);
        _state = TPSController._state;

        _state.m_weaponManager.ToggleHolstering(false);
        _state.m_playerTargetHud.isActive = true;

        Debug.Log("Seq 18 start");

        GameManager.inputManager.setButtonState(GameButton.Fire1, true);

        StartCoroutine(StartNextSequence(m_standUpDelay));
    }

    public override void SequenceEnd() {
        
    }

    public override void SequencePause() {
    }

    public override void SequenceResume() {
    }

    public override void SequenceStartFromScratch(Object a_gameData) {
    }

    public override void TriggerSequenceEnd(bool result) {
        m_gmpyManager.SequenceResult(result);
    }

    #endregion
    
    // Update is called once per frame
    void Update()
    {
        if (!m_isActive)
            return;

		if(subSequence == 1){
			// Moves the dummy about 5.4 units forward in its own space before the run animation
			// starts.
			sylvesterDummy.transform.Translate(new Vector3(0,0,5.398048f),Space.Self);
			sylvesterDummy.animation.CrossFade("Syl_run",0.05f,PlayMode.StopAll);
			
            MoveSylvester();
			subSequence++;	
		}
		else if (subSequence == 2){
		}else if (subSequence == 3){
			Destroy(sylvesterDummy);
			sylvester.SetActiveRecursively(true);
			
			sylvester.transform.position = sylvesterSpawn.position;
			subSequence++;
		}
    }

    private void HandleOnIsDead(object sender, System.EventArgs e)
    {
     Debug.Log("You Have Won!");
     m_gmpyManager.SequenceResult(true);
    }

    private void MoveSylvester()
    {
        // The move is linear and lasts m_timeToRun seconds. When it finishes, iTween calls
        // OnSylvesterReachedTarget by name on this GameObject.
        iTween.MoveTo(sylvesterDummy, iTween.Hash("position", sylvesterSpawn.position, "time", m_timeToRun, "easetype", iTween.EaseType.linear, "oncomplete", "OnSylvesterReachedTarget", "oncompletetarget", gameObject));
    }

    private void OnSylvesterReachedTarget()
    {
        subSequence++;
    }

	private IEnumerator StartNextSequence(float time){

		yield return new WaitForSeconds(time);
		


	}





}
