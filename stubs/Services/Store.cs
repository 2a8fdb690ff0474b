// Stand-in for the store's billing service (Google Play in-app billing) behind the game's IAPManager: a purchase answers unpaid, unless a test's own call has set that product's next purchase to be paid.
using System;
using System.Collections.Generic;

public static class Store
{
	/// <summary>Every purchase asked for (product id), in order.</summary>
	public static readonly List<string> requests = new List<string>();

	static readonly Dictionary<string, int> s_paidForTest = new Dictionary<string, int>();

	/// <summary>Test hook: the next purchase of productId is answered paid (once per call).</summary>
	public static void SetPaidForTest(string productId)
	{
		int n;
		s_paidForTest.TryGetValue(productId, out n);
		s_paidForTest[productId] = n + 1;
	}

	/// <summary>Test hook: forgets the requests and any purchase set to be paid.</summary>
	public static void Clear()
	{
		requests.Clear();
		s_paidForTest.Clear();
	}

	/// <summary>Asks to buy productId; onResult(productId, paid) answers.</summary>
	public static void Purchase(string productId, Action<string, bool> onResult)
	{
		requests.Add(productId);

		bool paid = false;
		int n;
		if (s_paidForTest.TryGetValue(productId, out n) && n > 0)
		{
			s_paidForTest[productId] = n - 1;
			paid = true;
		}

		Console.WriteLine("[store] purchase " + productId + ": " + (paid ? "paid" : "unpaid"));
		if (onResult != null)
			onResult(productId, paid);
	}
}
