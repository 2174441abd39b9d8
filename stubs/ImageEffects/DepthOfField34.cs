// Stand-in for the image effect DepthOfField34, written for this project. Nothing is rendered,
// so the effect is a component the game only switches on and off.
using UnityEngine;

public class DepthOfField34 : MonoBehaviour
{
}
