/*
 * A MonoBehaviour that declares IPlayerRequirer and adds no members of its own.
 */
using UnityEngine;

public class RequirerTest : MonoBehaviour, IPlayerRequirer {

	

}
