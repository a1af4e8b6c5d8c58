// Stand-in for the app store's billing service: no payment is taken and every purchase answers
// unpaid. Only a test's own call may set answerPaid.
using System;
using System.Runtime.CompilerServices;

[assembly: InternalsVisibleTo ("Tests")]

public static class Billing
{
	internal static bool answerPaid;

	public static void Purchase (string productId, bool consumable, Action<bool> onResult)
	{
		Console.WriteLine ("Billing: " + productId + (consumable ? " (consumable)" : "") + (answerPaid ? " paid" : " unpaid"));
		onResult (answerPaid);
	}
}
