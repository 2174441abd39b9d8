using UnityEngine;
using System.Collections;

[System.Serializable]
public class UIPageIndex
{
	public int		m_Id;
	public UIPage	m_page;
}

/// <summary>
/// Owns the pages: it shows the start page, routes flips between pages and sends first-touch clicks
/// on m_pauseLayer to buttons.
/// </summary>
public class UIPageController : MonoBehaviour 
{
	public UIPageIndex[] m_pages;

	public int m_startPage;
	public Camera m_pauseCamera;
	public LayerMask m_pauseLayer;

	[HideInInspector]
	public GameObject	m_controls;
	
	UIPage m_currentPage;
	
	Transform[] children;
	
	RaycastHit hit;
	
	bool isActive = false;
	
	bool isInit = false;
    
    public virtual void Awake()
    {
        initialize();
    }
    
	public virtual void DisplayPages(GameObject a_controls)
	{
		// Initialize the stuff
		initialize();
		
		m_controls = a_controls;
		
		// With no controls object or camera the call does nothing, and no UIControllerEnd is sent.
		if(m_controls == null || m_pauseCamera == null)
			return;
		
		// Get page associated with id
		UIPage nextPage = getPage(m_startPage);
	
		// If there is not page then end controller
		if(nextPage == null)
		{
			// An unknown start id ends the controller at once, so the caller is not left waiting.
			m_controls.SendMessage("UIControllerEnd",SendMessageOptions.DontRequireReceiver);
			return;
		}
		
		// Put this on play
		foreach(Transform child in children)
			child.gameObject.active = true;
		
		// show the nextpage
		m_currentPage = nextPage;
		m_currentPage.ShowPage();
		
		isActive = true;
	}
	
	public virtual void HidePages()
	{
		// Play the hide animation
		if(m_currentPage.endTransition)
			m_currentPage.Next();
			
		// dissable all the children
		StartCoroutine(waitedEnd(m_currentPage));
	}

	
	public virtual void OnPagesHidden()
	{
		
	}
	
	// flip pages forward
	public void FlipPageForward(int a_pageId)
	{
		// Hide the current page
		if(m_currentPage == null)
			return;
		
		UIPage nextPage = getPage(a_pageId);
	
		if(nextPage == null)
			return;
	
		// The old page moves aside before the new one is swapped in; an unknown id leaves the
		// current page in place.
		m_currentPage.Next();
		
		m_currentPage = nextPage;
		m_currentPage.ShowPage();
	}
	
	// flip pages back
	public void FlipPageBack(int a_pageId)
	{
		// Hide the current page
		if(m_currentPage == null)
			return;
		
		UIPage nextPage = getPage(a_pageId);
	
		if(nextPage == null)
			return;
	
		m_currentPage.Return();
		
		m_currentPage = nextPage;
		m_currentPage.Back();
	}
	
	/* ------ P R I V A T E   F U N C T I O N S ------ */
	IEnumerator waitedEnd( UIPage a_currentPage )
	{
		// The hide waits frame by frame until the page's tween reports it is complete.
		while( a_currentPage.isInTransition )
		{
			yield return new WaitForEndOfFrame();
		}
	
		// Put all children off
		foreach(Transform child in children)
		{
			// GetComponentsInChildren includes this transform itself; it is skipped so the
			// controller stays active.
			if(child != transform)
				child.gameObject.active = false;
		}
	
		// End the controller
		m_controls.SendMessage("UIControllerEnd",SendMessageOptions.DontRequireReceiver);

		// Called last, after UIControllerEnd has been sent and the children are off.
		OnPagesHidden();
	}

	//Setup all the children pages
	private void setupPages()
	{
		// Pass parent pointer and id to each page
		foreach(UIPageIndex holder in m_pages)
		{
			holder.m_page.Initialize(holder.m_Id, this);
		}
	}
	
	//Get the pages with ID
	private UIPage getPage(int a_id)
	{
		foreach(UIPageIndex holder in m_pages)
		{
			// The first matching id wins, so a duplicate id makes later pages with it unreachable.
			if(holder.m_Id == a_id)
				return holder.m_page;
		}
		return null;
	}
	
	//Update
	public virtual void Update()
	{
		if(isActive == false)
			return;

		if(Input.touchCount == 0)
			return;
		
		Touch t = Input.GetTouch(0);
		
		if(t.phase == TouchPhase.Began)
			{
				Ray ray = m_pauseCamera.ScreenPointToRay(t.position);
				if( Physics.Raycast(ray,out hit, 100, m_pauseLayer))
				{
					hit.collider.gameObject.SendMessage("OnClicked",SendMessageOptions.DontRequireReceiver);
				}
			}


	}

    private void initialize()
    {
        // Awake and DisplayPages both call this; the flag keeps pages from being initialised
        // twice.
        if(isInit == true)
			return;
		
		// setup pages
		setupPages();
		
		// get all the objects
		children = GetComponentsInChildren<Transform>();
		
		// put all off
		foreach(Transform child in children)
		{
			if(child != transform)
				child.gameObject.active = false;
		}
		
		isInit = true;
    }
}
