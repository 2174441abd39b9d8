/*
 * Central switch for player and camera providers, reached through the static providerControl that
 * is set in OnEnable. Every Request method first checks the relevant lock on PlayerController or
 * CameraController and returns false without changing anything when locked. Otherwise it starts a
 * ChangeProvider coroutine that forwards the new providers, as instances or types, to the
 * controllers. A null argument leaves that side unchanged, and the player side is always forwarded
 * before the camera side.
 */
using UnityEngine;
using System.Collections;
using ControlsIDs;

/*
 * Provider manager. Contains references to default camera and player providers, and handles the calls
 * to the cameramanager and playermanager from its internal scripts
 */

public class ProviderController : MonoBehaviour
{
    //External Scripts
    public PlayerController m_player;
    public CameraController m_camera;

    //External References
    public PlayerProvider m_DefaultPlayerProvider;
    public CameraProvider m_DefaultCameraProvider;

    //Internal References
    PlayerProvider m_instancedPlayerProvider;
    CameraProvider m_instancedCameraProvider;

    //Level Art related
    public bool m_startWithDefaultProvider = true;

    /// <summary>
    /// Holds whichever instance was enabled most recently; it is not cleared when that instance is
    /// disabled.
    /// </summary>
    private static ProviderController m_providerControl = null;

    /// <summary>
    /// Static property to get the only instance of the tpsController
    /// </summary>
    public static ProviderController providerControl
    {
        get
        {
            return m_providerControl;
        }
    }

    public bool IsProviderLocked
    {
        get
        {
            // True if either side is locked. The combined and revert-all requests use this, while
            // one-sided requests check only their own lock.
            return m_player.ProviderLocked || m_camera.ProviderLocked;
        }
    }

    void OnEnable()
    {
        m_providerControl = this;
    }

	void Awake ()
	{
        // All four inspector references must be assigned, since the request methods dereference
        // them without further checks.
        TELSALIA.Utilities.NullAssertBreak( m_player, "Player controller reference uninitialized!" );
        TELSALIA.Utilities.NullAssertBreak( m_camera, "Camera controller reference uninitialized!" );
        TELSALIA.Utilities.NullAssertBreak(m_DefaultPlayerProvider, "Default Player provider reference uninitialized!");
        TELSALIA.Utilities.NullAssertBreak(m_DefaultCameraProvider, "Default Camera provider reference uninitialized!");
	}
	
	void Start ()
	{
        if (m_startWithDefaultProvider)
        {
            // Installs both defaults at startup unless m_startWithDefaultProvider is cleared in
            // the inspector.
            StartCoroutine(ChangeProvider(m_DefaultPlayerProvider, m_DefaultCameraProvider));
        }
	}
	
    //Change Player and Camera Provider
	public bool RequestChangeProvider(PlayerProvider a_playerProvider, CameraProvider a_cameraProvider )
    {
        if (IsProviderLocked)
        {
            return false;
        }

        StartCoroutine(ChangeProvider(a_playerProvider, a_cameraProvider));

        // True means the change was passed on, not that the controllers accepted it.
        return true;
    }

    public bool RequestChangeProvider(System.Type a_playerProviderClass, System.Type a_cameraProviderClass)
    {
        if (IsProviderLocked)
        {
            return false;
        }

        // Example: RequestChangeProvider(typeof(QTEPlayerProvider), null) binds to this Type
        // overload. It is refused if even the camera is locked, and otherwise changes only the
        // player provider.
        StartCoroutine(ChangeProvider(a_playerProviderClass, a_cameraProviderClass));

        return true;
    }

    //Change Player Provider
    public bool RequestChangePlayerProvider( PlayerProvider a_playerProvider )
    {
        if (m_player.ProviderLocked)
        {
            return false;
        }

        // Only the player lock is checked here, so this can succeed while the camera is locked.
        StartCoroutine(ChangeProvider(a_playerProvider, null));

        return true;
    }

    public bool RequestChangePlayerProvider(System.Type a_playerProviderClass)
    {
        if (m_player.ProviderLocked)
        {
            return false;
        }

        StartCoroutine(ChangeProvider(a_playerProviderClass, null));

        return true;
    }
	
    //Change Camera Provider
    public bool RequestChangeCameraProvider(CameraProvider a_cameraProvider)
    {
        if (m_camera.ProviderLocked)
        {
            return false;
        }

        StartCoroutine(ChangeProvider(null, a_cameraProvider));

        return true;
    }

    public bool RequestChangeCameraProvider(System.Type a_cameraProviderClass)
    {
        if (m_camera.ProviderLocked)
        {
            return false;
        }

        StartCoroutine(ChangeProvider(null, a_cameraProviderClass));

        return true;
    }


    //Revert to default
    public bool RequestRevertToDefaultProvider()
    {
        if (IsProviderLocked)
        {
            return false;
        }

        StartCoroutine(ChangeProvider(m_DefaultPlayerProvider, m_DefaultCameraProvider));

        return true;
    }

    public bool RequestRevertToDefaultCameraProvider()
    {
        if (m_camera.ProviderLocked)
        {
            return false;
        }

        StartCoroutine(ChangeProvider(null, m_DefaultCameraProvider));

        return true;
    }

    public bool RequestRevertToDefaultPlayerProvider()
    {
        if (m_player.ProviderLocked)
        {
            return false;
        }

        StartCoroutine(ChangeProvider(m_DefaultPlayerProvider, null));

        return true;
    }

    //Manage Change

    IEnumerator ChangeProvider( PlayerProvider a_playerProvider, CameraProvider a_cameraProvider )
    {
        // StartCoroutine runs this body at once up to the yield, so the controllers receive their
        // requests before the Request method returns.
        if (a_playerProvider == null)
        {
            if(a_cameraProvider == null)
            {
                // Both null is reported through AssertError, and nothing is changed.
                TELSALIA.Utilities.AssertError("Both supplied parameters are null!");
            }
            else
            {
                m_camera.RequestChangeProvider(a_cameraProvider);
            }
        }
        else
        {
            if (a_cameraProvider == null)
            {
                m_player.RequestChangeProvider(a_playerProvider);
            }
            else
            {
                m_player.RequestChangeProvider(a_playerProvider);
                m_camera.RequestChangeProvider(a_cameraProvider);
            }
        }

        yield return null;
        
    }

    IEnumerator ChangeProvider(System.Type a_playerProviderClass, System.Type a_cameraProviderClass)
    {
        // Same branching as the instance overload, but the controllers are given the provider
        // types to change to.
        if(a_playerProviderClass == null)
        {
            if(a_cameraProviderClass == null)
            {
                TELSALIA.Utilities.AssertError("Both supplied parameters are null!");
            }
            else
            {
                m_camera.RequestChangeProvider(a_cameraProviderClass);
            }
        }
        else
        {
            if(a_cameraProviderClass == null)
            {
                m_player.RequestChangeProvider(a_playerProviderClass);
            }
            else
            {
                m_player.RequestChangeProvider(a_playerProviderClass);
                m_camera.RequestChangeProvider(a_cameraProviderClass);
            }
        }

        yield return null;

    }

}
