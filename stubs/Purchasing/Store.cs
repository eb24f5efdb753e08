// Stand-in for the billing store behind Dordevel.Purchasing.Purchaser: answers unpaid unless a test sets answerPaid.
using System;

namespace UnityEngine.Purchasing
{
	public static class Store
	{
		/// <summary>Only a test's own call sets this.</summary>
		public static bool answerPaid;

		public static void Purchase(string productId, Action<bool> onResult) { onResult(answerPaid); }
	}
}
