// Stand-in for the iTween tweening library's path holder, written for this project: the list of
// points a path camera travels, set in the inspector.
using System.Collections.Generic;
using UnityEngine;

public class iTweenPath : MonoBehaviour
{
	public List<Vector3> nodes = new List<Vector3>();
}
