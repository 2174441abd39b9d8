/*
 * Event data for in-cover movement events, adding the integer sideways direction to the cover user
 * and cover object held by the base class.
 */
using Irrelevant.Assets.CoverSystem.CoverSystem.CoverUser.Events;

namespace Irrelevant.Assets.CoverSystem.CoverUser.Components.Entering.Interfaces.Movement.Interfaces
{
	public class MovingInCoverEventArgs : CoverObjectEventArgs
	{
		public MovingInCoverEventArgs(global::CoverUser coverUser, CoverObject coverObject, int movementDirection)
			: base(coverUser, coverObject)
		{
			MovementDirection = movementDirection;
		}

		public int MovementDirection { get; private set; }
	}
}
