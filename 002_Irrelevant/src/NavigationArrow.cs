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

		void Awake ()
		{
				m_navArrowRenderer = m_navArrow.renderer;
		}

		/// <summary>
		/// Shows the arrow (unless it is disabled) and turns it toward a_target from now on.
		/// </summary>
		public void setTarget (Transform a_target)
		{
				m_currentTarget = a_target;
				isDirecting = true;
				m_navArrowRenderer.enabled = !isDisabled;
		}

		public void removeTarget ()
		{	
				m_currentTarget = null;
				isDirecting = false;
				m_navArrowRenderer.enabled = false;
		}

		/// <summary>
		/// Swings the arrow a m_rotSpeed share of the way to the target's heading each frame, in the
		/// ground plane.
		/// </summary>
		void Update ()
		{
				if (isDirecting) {
						Vector3 l_direction = m_currentTarget.position - m_navArrow.position;
						l_direction.y = 0;
						m_navArrow.rotation = Quaternion.Slerp (m_navArrow.rotation, Quaternion.LookRotation (l_direction), m_rotSpeed);
				}
		}
}
