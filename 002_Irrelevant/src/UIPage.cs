using UnityEngine;
using System.Collections;

/// <summary>
/// Base class for a menu page. Pages flip by rotating about Y: 0 is shown, 110 is moved aside
/// forward, and -150 is hidden.
/// </summary>
public abstract class UIPage : MonoBehaviour 
{
	public UIPageButtonHolder[] m_pageButtons;

	protected UIPageController m_pageController;
	protected int m_Id;

	private bool isShown = false;

	public bool endTransition = false;
	
	public bool isInTransition = false;
	
	protected bool isClicked = false;
	
	private bool delayedOnClick = false;
	private float delayTime = 0;
	private int delayClickId = -1;

	/* ------- I N T I A L I Z A T I O N ------- */

	// call this to set the id of the page and also to set to play the 'off' animation
	public void Initialize(int a_id, UIPageController a_parent)
    {
        m_Id = a_id;
        m_pageController = a_parent;

        // Every page starts turned to the hidden angle, so only the page that is shown faces the
        // camera.
        PlayOff();
        initializeButtons();
    }



    /* ------- C A L L B A C K S ------- */
    // shows the page and enables its buttons
    public void ShowPage()
    {
    	PlayOn();
    	enableButtons();

    	isShown = true;
    	// Reset on show; HandleButtonClickStart uses it to allow one click per showing.
    	isClicked = false;
	    Enabled();
    }

    // moves the page away to bring in the next page
    public void Next()
    {
    	PlayNext();
    	disableButtons();

    	isShown = false;
    	isClicked = true;

    	Disabled();
    }

    // brings the page back when returning from a child page
    public void Back()
    {
    	PlayBack();
    	enableButtons();

    	isShown = true;
    	isClicked = false;

    	// Back calls Disabled, not Enabled, even though the page becomes visible.
    	Disabled();
    }

    // hides the page when going back to the parent page
    public void Return()
    {
    	PlayReturn();
    	disableButtons();

    	isShown = false;
    	isClicked = true;
	   	Disabled();
    }

    // overrideable function. called when the page is shown
    public virtual void Enabled()
    {

    }

    // overrideable function. called when the page is flipped away or back
    public virtual void Disabled()
    {

    }



    /* ------- C L I C K E D ------- */

    // always overridden child function taht will call whenever some button is clicked
    public virtual void OnClicked( int a_Id )
    {

    }

    // This will be called before sending the click id
    public virtual void OnClickStart( int a_Id )
    {

    }

    // function that triggers button Click. Called by a button
    public bool HandleButtonClickStart(int a_Id)
    {
    	// if already clicked then do not send back click
    	if(isClicked == true)
    		return false;

    	// The flag is set before the callback so a second touch in the same showing is refused.
    	isClicked = true;
    	OnClickStart(a_Id);

    	return true;
    }

    // function that triggers button Click. Called by a button
    public void HandleButtonClick(int a_Id)
    {
    	OnClicked(a_Id);
    }



    /* ------- F L I P P I N G ------- */

    // flip the page forward to the id
    protected void FlipPageForward(int a_pageId)
    {
    	m_pageController.FlipPageForward(a_pageId);
    }

    // flip the page back to the id
    protected void FlipPageBack(int a_pageId)
    {
    	m_pageController.FlipPageBack(a_pageId);
    }



    /* ------- B U T T O N ------- */

    //initializes all the object with their id and this
    private void initializeButtons()
    {
    	foreach(UIPageButtonHolder holder in m_pageButtons)
    	{
    		holder.m_button.Initialize(holder.m_buttonId, this);
    	}
    }

    // called on Show
    private void enableButtons()
    {
    	foreach(UIPageButtonHolder holder in m_pageButtons)
    	{
    		holder.m_button.isActive = true;
    	}
    }

    // called on Disable
    private void disableButtons()
    {
    	foreach(UIPageButtonHolder holder in m_pageButtons)
    	{
    		holder.m_button.isActive = false;
    	}
    }

    // called for delayed OnClick
    IEnumerator DelayedOnClick( int a_Id, float a_delay )
    {
    	yield return new WaitForSeconds(a_delay);
    	OnClicked(a_Id);
    }

    void Update()
    {
    	if(delayedOnClick == false)
    		return;
    }



    /* ------- T W E E N I N G ------- */

    // plays animation to show the current page
    private void PlayOn()
    {
    		Debug.Log("Playing on");
    		// A running tween is stopped and the page snapped to the hidden angle, so the new
    		// tween always starts from -150.
    		if(isInTransition)
    		{
    			// stop the current animation
    			iTween.Stop(this.gameObject);
    			PlayOff();
    		}
    	
    	isInTransition = true;
    	// ignoretimescale lets the page turn while the game is paused with timeScale 0.
    	iTween.RotateTo(this.gameObject, iTween.Hash("y", 0.0f, "time", 1.0f, "easetype", iTween.EaseType.linear, "ignoretimescale", true, "oncompletetarget", this.gameObject, "oncomplete", "OnTransitionComplete"));
    }

    // puts the page at the right hand side and hides it
    private void PlayOff ()
    {
    	Vector3 euler = transform.rotation.eulerAngles;
    	// Only Y is reset; the X and Z rotation are kept.
    	euler.y = -150;

    	transform.rotation = Quaternion.Euler(euler);
    }

    // rotates to the right to bring in the next page
    private void PlayNext()
    {
    	if(isInTransition)
    	{
	    	// stop the current animation
	    	iTween.Stop(this.gameObject);
	    	PlayOff();
	    }
    	
    	isInTransition = true;
    	iTween.RotateTo(this.gameObject, iTween.Hash("y", 110.0f, "time", 1.0f,  "easetype", iTween.EaseType.linear, "ignoretimescale", true, "oncompletetarget", this.gameObject, "oncomplete", "OnTransitionComplete"));
    }

    // inly to be called when going back from a child page into this parent page
    private void PlayBack()
    {
    	if(isInTransition)
    	{
    		// stop the current animation
    		iTween.Stop(this.gameObject);
    		
    		// turn off the current page so that animation happens smoothly
    		PlayOff();
    	}
    	
    	isInTransition = true;
    	iTween.RotateTo(this.gameObject, iTween.Hash("y", 0.0f, "time", 1.0f, "easetype", iTween.EaseType.linear, "ignoretimescale", true, "oncompletetarget", this.gameObject, "oncomplete", "OnTransitionComplete"));
    }

    // only called when returning from a child page 110 to 0 backwards
    private void PlayReturn()
    {
    	if(isInTransition)
    	{
	    	// stop the current animation
	    	iTween.Stop(this.gameObject);
	    	PlayOff();
	    }

    	isInTransition = true;
    	iTween.RotateTo(this.gameObject, iTween.Hash("y", -150.0f, "time", 1.0f, "easetype", iTween.EaseType.linear, "ignoretimescale", true, "oncompletetarget", this.gameObject, "oncomplete", "OnTransitionComplete"));
    }

    void OnTransitionComplete ()
    {
    	Debug.Log("Transition complete");
    	// HidePages waits on this flag before it turns off the page objects.
    	isInTransition = false;
    }
}
