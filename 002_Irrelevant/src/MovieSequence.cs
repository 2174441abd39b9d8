/*
 * Empty abstract base; it adds nothing to GameSequence.
 */
using UnityEngine;

public abstract class MovieSequence : GameSequence 
{
	
}
