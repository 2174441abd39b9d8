/*
 * Base for cover controllers; Owner looks up this object's CoverUser on each access.
 */
using UnityEngine;

public class BaseCoverUserController : MonoBehaviour
{
    protected CoverUser Owner { get { return (CoverUser) GetComponent(typeof (CoverUser)); } }
}
