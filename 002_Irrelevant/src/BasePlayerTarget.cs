using UnityEngine;

/// <summary>
/// The crosshair drawn over the player's aim target; hidden in cutscenes. With snapping on, the
/// target counts as snapped while an enemy on m_snapLayer lies under the crosshair.
/// </summary>
public class BasePlayerTarget : MonoBehaviour
{
	public bool isActive = true;
	public bool snappingActive = true;
	public Texture2D m_crosshair;
	public LayerMask m_snapLayer;

	void Update()
	{
		PlayerState state = TPSController._state;
		Vector3 from = CameraController.gameCamera.transform.position;
		RaycastHit hit;
		state.targetSnapped = isActive && snappingActive
			&& Physics.Raycast(from, state.aimTarget.position - from, out hit, state.aimDistance, m_snapLayer.value);
	}

	void OnGUI()
	{
		if (isActive && m_crosshair != null)
		{
			Vector3 p = CameraController.gameCamera.WorldToScreenPoint(TPSController._state.aimTarget.position);
			GUI.DrawTexture(new Rect(p.x - m_crosshair.width / 2, Screen.height - p.y - m_crosshair.height / 2, m_crosshair.width, m_crosshair.height), m_crosshair);
		}
	}
}
