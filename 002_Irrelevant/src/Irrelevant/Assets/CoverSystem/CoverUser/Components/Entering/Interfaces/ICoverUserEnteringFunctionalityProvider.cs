using System;
using System.Collections;
using Irrelevant.Assets.CoverSystem.CoverUser.Components.Entering.Interfaces.Entering.EventArgs;
using UnityEngine;

namespace Irrelevant.Assets.CoverSystem.CoverUser.Components.Entering.Interfaces
{
	// Token: 0x020002FD RID: 765
	public interface ICoverUserEnteringFunctionalityProvider
	{
		// Token: 0x1400005B RID: 91
		// (add) Token: 0x0600192E RID: 6446 RVA: 0x00102A88 File Offset: 0x00100E88
		// (remove) Token: 0x0600192F RID: 6447 RVA: 0x00102ACC File Offset: 0x00100ECC
		event EventHandler OnMovingToCoverPoint;

		// Token: 0x1400005C RID: 92
		// (add) Token: 0x06001930 RID: 6448 RVA: 0x00102B10 File Offset: 0x00100F10
		// (remove) Token: 0x06001931 RID: 6449 RVA: 0x00102B54 File Offset: 0x00100F54
		event EventHandler OnReachedCoverPoint;

		// Token: 0x1400005D RID: 93
		// (add) Token: 0x06001932 RID: 6450 RVA: 0x00102B98 File Offset: 0x00100F98
		// (remove) Token: 0x06001933 RID: 6451 RVA: 0x00102BDC File Offset: 0x00100FDC
		event EventHandler OnFailedToReachCoverPoint;

		// Token: 0x1400005E RID: 94
		// (add) Token: 0x06001934 RID: 6452 RVA: 0x00102C20 File Offset: 0x00101020
		// (remove) Token: 0x06001935 RID: 6453 RVA: 0x00102C70 File Offset: 0x00101070
		event EventHandler<OnMovingToCoverArgs> OnMovingToCover;

		// Token: 0x1400005F RID: 95
		// (add) Token: 0x06001936 RID: 6454 RVA: 0x00102CC0 File Offset: 0x001010C0
		// (remove) Token: 0x06001937 RID: 6455 RVA: 0x00102D10 File Offset: 0x00101110
		event EventHandler<CoverEntryEventArgs> OnEnteringCover;

		// Token: 0x14000060 RID: 96
		// (add) Token: 0x06001938 RID: 6456 RVA: 0x00102D60 File Offset: 0x00101160
		// (remove) Token: 0x06001939 RID: 6457 RVA: 0x00102DB0 File Offset: 0x001011B0
		event EventHandler<CoverEntryEventArgs> OnEnteredCover;

		// Token: 0x14000061 RID: 97
		// (add) Token: 0x0600193A RID: 6458 RVA: 0x00102E00 File Offset: 0x00101200
		// (remove) Token: 0x0600193B RID: 6459 RVA: 0x00102E44 File Offset: 0x00101244
		event EventHandler OnMovingAwayFromCover;

		// Token: 0x14000062 RID: 98
		// (add) Token: 0x0600193C RID: 6460 RVA: 0x00102E88 File Offset: 0x00101288
		// (remove) Token: 0x0600193D RID: 6461 RVA: 0x00102ECC File Offset: 0x001012CC
		event EventHandler OnRotatingToFaceCoverAgain;

		// Token: 0x14000063 RID: 99
		// (add) Token: 0x0600193E RID: 6462 RVA: 0x00102F10 File Offset: 0x00101310
		// (remove) Token: 0x0600193F RID: 6463 RVA: 0x00102F54 File Offset: 0x00101354
		event EventHandler OnExitedCover;

		// Token: 0x17000288 RID: 648
		// (get) Token: 0x06001940 RID: 6464
		// (set) Token: 0x06001941 RID: 6465
		float MoveToDistance { get; set; }

		// Token: 0x17000289 RID: 649
		// (get) Token: 0x06001942 RID: 6466
		// (set) Token: 0x06001943 RID: 6467
		float MoveToSpeed { get; set; }

		// Token: 0x1700028A RID: 650
		// (get) Token: 0x06001944 RID: 6468
		// (set) Token: 0x06001945 RID: 6469
		float ExitDistance { get; set; }

		// Token: 0x1700028B RID: 651
		// (get) Token: 0x06001946 RID: 6470
		// (set) Token: 0x06001947 RID: 6471
		float ExitRotationTime { get; set; }

		// Token: 0x1700028C RID: 652
		// (get) Token: 0x06001948 RID: 6472
		bool InCover { get; }

		// Token: 0x1700028D RID: 653
		// (get) Token: 0x06001949 RID: 6473
		CoverObject EnteredCoverObject { get; }

		// Token: 0x1700028E RID: 654
		// (get) Token: 0x0600194A RID: 6474
		bool CanEnterCoverInFront { get; }

		// Token: 0x1700028F RID: 655
		// (get) Token: 0x0600194B RID: 6475
		CoverObject ClosestForwardEnterableCoverObject { get; }

		// Token: 0x17000290 RID: 656
		// (get) Token: 0x0600194C RID: 6476
		Vector3 EstimatedCoverEntryPoint { get; }

		// Token: 0x17000291 RID: 657
		// (get) Token: 0x0600194D RID: 6477
		Quaternion CurrentAwayFacingRotation { get; }

		// Token: 0x17000292 RID: 658
		// (get) Token: 0x0600194E RID: 6478
		Vector3 DirectionPerpendicularToCoverSurface { get; }

		// Token: 0x0600194F RID: 6479
		void ShowClosestCover(Transform a, float maximumCheckDistance, int direction);

		// Token: 0x06001950 RID: 6480
		IEnumerator EnterCover();

		// Token: 0x06001951 RID: 6481
		IEnumerator EnterCoverInFront();

		// Token: 0x06001952 RID: 6482
		IEnumerator EnterCoverFromCoverPoint(Vector3 coverPoint);

		// Token: 0x06001953 RID: 6483
		IEnumerator EnterCover(Vector3 direction);

		// Token: 0x06001954 RID: 6484
		IEnumerator EnterCover(CoverObject coverObject);

		// Token: 0x06001955 RID: 6485
		IEnumerator EnterCover(CoverObject coverObject, Vector3 entryPoint);

		// Token: 0x06001956 RID: 6486
		IEnumerator ExitCover();
	}
}
