// Stand-in for the Prime31 billing plugin (Google Play in-app billing): the store answers unpaid,
// so a purchase ends in the purchase-failed event and grants nothing. Only a test's own call may
// make it answer paid; then the purchase-succeeded event carries the sku.
using System;

namespace Prime31
{
	public static class GoogleIAB
	{
		private static bool paid = false;

		/// <summary>
		/// For tests only: makes the store answer paid (true) or unpaid (false).
		/// </summary>
		public static void answerPaidForTest(bool answer) {
			paid = answer;
		}

		public static void purchaseProduct(string sku) {
			GoogleIABManager.answer(sku, paid);
		}
	}

	public static class GoogleIABManager
	{
		public static event Action<string> purchaseSucceededEvent;
		public static event Action<string> purchaseFailedEvent;

		internal static void answer(string sku, bool paid) {
			if (paid) {
				purchaseSucceededEvent?.Invoke(sku);
			} else {
				purchaseFailedEvent?.Invoke("unpaid: " + sku);
			}
		}
	}
}
