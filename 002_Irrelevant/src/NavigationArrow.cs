using UnityEngine;

public class NavigationArrow : MonoBehaviour
{

		/****    Navigation Arrow for providing Directions to the player   ********/


		public Transform m_navArrow;
		bool isDirecting;
		Transform m_currentTarget;
		Renderer m_navArrowRenderer;
		public float m_rotSpeed = 0.1f;
		public bool isDisabled;

		/// <summary>
		/// Calling this currently has no effect on the arrow.
		/// </summary>
		public void setTarget (Transform a_target)
		{
				
		}

		public void removeTarget ()
		{	
		}		
}
