/*
 * Plays impact sounds when this object hits props. Awake resolves the configured layer name to a
 * layer index once. OnCollisionEnter ignores anything not on that layer, then picks a clip by the
 * prop's tag and plays it at the prop through HypeSoundManager.PlayAndDestroy.
 */
using UnityEngine;

public class SoundOnProps : MonoBehaviour 
{
    /// <summary>
    /// Played for props tagged DB.
    /// </summary>
    public AudioClip Clip_dustbin;
    /// <summary>
    /// Played for props tagged SL.
    /// </summary>
    public AudioClip Clip_TrafficLight;
    public AudioClip Clip_RoadBlocker;
    
    private GameObject propObject;
	private AudioSource propAudio;
    /// <summary>
    /// Layer index cached from CollisionLayerName and compared against each collided object's
    /// layer.
    /// </summary>
    private int m_collisionLayer;
    /// <summary>
    /// Looked up only in Awake, so changing it later has no effect on the cached index.
    /// </summary>
    public string CollisionLayerName = "DynamicObstacle";

    void Awake()
    {
        // LayerMask.NameToLayer returns -1 for an undefined name, and no object sits on layer -1,
        // so every collision would then be ignored.
        m_collisionLayer = LayerMask.NameToLayer(CollisionLayerName);
    }

	private void OnCollisionEnterOld (Collision collision)
	{
    Debug.Log("OnCollisionEnter - PropsAudio");
        foreach (ContactPoint contact in collision.contacts)
        {
            if (contact.otherCollider.tag != "LevelItems")
            {
                return;
            }
            propObject = contact.otherCollider.gameObject;

            string propName = propObject.name;

            Debug.Log("propObject :" + propObject.name);
            if (propName.Equals("Dustbin_02") || propName.Equals("Dustbin_03") || propName.Equals("Dustbin_04") || propName.Equals("Dustbin_05") || propName.Equals("Dustbin_06"))
            {
                if (propObject.GetComponent<AudioSource>() != null)
                {
                    Debug.Log("Prop has audio Source");
                    propAudio = propAudio.GetComponent<AudioSource>();
                    propAudio.Play();
                }
                else
                {
                    Debug.Log("NO audio Source");
                    propAudio = propObject.AddComponent<AudioSource>();

                    propAudio.PlayOneShot(Clip_dustbin);
                }
            }

            if (propName.Equals("L4_Traffic_light") || propName.Equals("Road_blockers_03") 
                || propName.Equals("Ticket_machine") || propName.Equals("Ad_board_01")
                || propName.Equals("Ad_board_02") || propName.Equals("Ad_board_03") 
                || propName.Equals("Ad_board_04") || propName.Equals("Mailbox")
                || propName.Equals("Metal_box_01") || propName.Equals("Sign_board_01")
                || propName.Equals("Sign_board_02") || propName.Equals("Sign_board_03")
                || propName.Equals("Sign_board_04") || propName.Equals("Sign_board_05")
                || propName.Equals("Sign_board_06") || propName.Equals("Ticket_machine"))
            {
                if (propObject.GetComponent<AudioSource>() != null)
                {
                    Debug.Log("Prop has audio Source");
                    propAudio = propAudio.GetComponent<AudioSource>();
                    propAudio.Play();
                }
                else
                {
                    Debug.Log("NO audio Source");
                    propAudio = propObject.AddComponent<AudioSource>();
                  
                    propAudio.PlayOneShot(Clip_TrafficLight);
                }
            }

            if (propName.Equals("Train_stop"))
            {
                if (propObject.GetComponent<AudioSource>() != null)
                {
                    Debug.Log("Prop has audio Source");
                    propAudio = propAudio.GetComponent<AudioSource>();
                    propAudio.Play();
                }
                else
                {
                    Debug.Log("NO audio Source");
                    propAudio = propObject.AddComponent<AudioSource>();
                    
                    propAudio.PlayOneShot(Clip_RoadBlocker);

                }
            }
        }
        return;
	}

    private void OnCollisionEnter(Collision collision)
    {
        // collision.collider is the other object's collider; this local shadows the propObject
        // field, which stays unchanged here.
        GameObject propObject = collision.collider.gameObject;
        if (propObject.layer != m_collisionLayer)
        {
            return;
        }

        string tag = propObject.tag;

        // Tags other than DB and SL on the matching layer make no sound.
        if (tag == "DB")
        {
            HypeSoundManager.PlayAndDestroy(Clip_dustbin, propObject.transform, SoundType.SFX, false);
        }
        else if (tag == "SL")
        {
            HypeSoundManager.PlayAndDestroy(Clip_TrafficLight, propObject.transform, SoundType.SFX, false);
        }
    }
}
