// Stand-in for the GUI kit's SpriteText, written for this project: a text component that holds the
// text it shows and the width it wraps at (nothing is rendered here).
using UnityEngine;

public class SpriteText : MonoBehaviour
{
	public float maxWidth;
	public string Text { get; set; }
}
