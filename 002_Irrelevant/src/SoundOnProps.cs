using UnityEngine;

/// <summary>
/// Plays a sound when a prop on the collision layer is hit, chosen by the prop's tag.
/// </summary>
public class SoundOnProps : MonoBehaviour 
{
    public AudioClip Clip_dustbin;
    public AudioClip Clip_TrafficLight;
    public AudioClip Clip_RoadBlocker;
    
    private GameObject propObject;
	private AudioSource propAudio;
    private int m_collisionLayer;
    public string CollisionLayerName = "DynamicObstacle";

    void Awake()
    {
        // NameToLayer returns -1 for an unknown name, and then no object matches and no sound
        // plays.
        m_collisionLayer = LayerMask.NameToLayer(CollisionLayerName);
    }

	/// <summary>
	/// Older name-based routine that Unity never calls, because of its name.
	/// </summary>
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

            string getCollider_obj_tag = propObject.name;

            Debug.Log("propObject :" + propObject.name);
            if (getCollider_obj_tag.Equals("Dustbin_02") || getCollider_obj_tag.Equals("Dustbin_03") || getCollider_obj_tag.Equals("Dustbin_04") || getCollider_obj_tag.Equals("Dustbin_05") || getCollider_obj_tag.Equals("Dustbin_06"))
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

            if (getCollider_obj_tag.Equals("L4_Traffic_light") || getCollider_obj_tag.Equals("Road_blockers_03") 
                || getCollider_obj_tag.Equals("Ticket_machine") || getCollider_obj_tag.Equals("Ad_board_01")
                || getCollider_obj_tag.Equals("Ad_board_02") || getCollider_obj_tag.Equals("Ad_board_03") 
                || getCollider_obj_tag.Equals("Ad_board_04") || getCollider_obj_tag.Equals("Mailbox")
                || getCollider_obj_tag.Equals("Metal_box_01") || getCollider_obj_tag.Equals("Sign_board_01")
                || getCollider_obj_tag.Equals("Sign_board_02") || getCollider_obj_tag.Equals("Sign_board_03")
                || getCollider_obj_tag.Equals("Sign_board_04") || getCollider_obj_tag.Equals("Sign_board_05")
                || getCollider_obj_tag.Equals("Sign_board_06") || getCollider_obj_tag.Equals("Ticket_machine"))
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

            if (getCollider_obj_tag.Equals("Train_stop"))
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

    /// <summary>
    /// Only the first collider in the collision is checked for layer and tag.
    /// </summary>
    private void OnCollisionEnter(Collision collision)
    {
        GameObject propObject = collision.collider.gameObject;
        if (propObject.layer != m_collisionLayer)
        {
            return;
        }

        string tag = propObject.tag;

        // "DB" plays the dustbin clip and "SL" the traffic light clip; other tags stay silent.
        if (tag == "DB")
        {
            // Sound is played through PlayAndDestroy on the prop's transform, so the prop needs no
            // AudioSource.
            HypeSoundManager.PlayAndDestroy(Clip_dustbin, propObject.transform, SoundType.SFX, false);
        }
        else if (tag == "SL")
        {
            HypeSoundManager.PlayAndDestroy(Clip_TrafficLight, propObject.transform, SoundType.SFX, false);
        }
    }
}
