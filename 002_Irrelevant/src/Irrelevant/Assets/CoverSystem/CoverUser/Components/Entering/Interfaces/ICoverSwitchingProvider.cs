using System;
using Irrelevant.Assets.CoverSystem.CoverUser.Components.Entering.Interfaces.Entering.EventArgs;
using UnityEngine;

namespace Irrelevant.Assets.CoverSystem.CoverUser.Components.Entering.Interfaces
{
	// Token: 0x020002FC RID: 764
	public interface ICoverSwitchingProvider
	{
		// Token: 0x1400005A RID: 90
		// (add) Token: 0x06001922 RID: 6434 RVA: 0x00102A38 File Offset: 0x00100E38
		// (remove) Token: 0x06001923 RID: 6435 RVA: 0x00102A88 File Offset: 0x00100E88
		event EventHandler<OnSwitchedCoverArgs> OnSwitchedCover;

		// Token: 0x17000283 RID: 643
		// (get) Token: 0x06001924 RID: 6436
		// (set) Token: 0x06001925 RID: 6437
		float MaximumSwitchDistance { get; set; }

		// Token: 0x17000284 RID: 644
		// (get) Token: 0x06001926 RID: 6438
		bool CanSwitchCover { get; }

		// Token: 0x17000285 RID: 645
		// (get) Token: 0x06001927 RID: 6439
		int SwitchDirection { get; }

		// Token: 0x17000286 RID: 646
		// (get) Token: 0x06001928 RID: 6440
		CoverObject SwitchCoverObject { get; }

		// Token: 0x17000287 RID: 647
		// (get) Token: 0x06001929 RID: 6441
		// (set) Token: 0x0600192A RID: 6442
		Vector3 SwitchPosition { get; set; }

		// Token: 0x0600192B RID: 6443
		void SwitchCover(int direction);

		// Token: 0x0600192C RID: 6444
		void SwitchCover(CoverObject coverObjectToSwitchTo);

		// Token: 0x0600192D RID: 6445
		void SwitchCover(Vector3 positionToMoveTo);

		// Token: 0x0600192E RID: 6446
		void SwitchCover(CoverObject coverObjectToSwitchTo, Vector3 positionToMoveTo);
	}
}
