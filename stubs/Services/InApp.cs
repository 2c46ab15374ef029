// Stand-in for the store's in-app billing (not any vendor's code): nothing is ever paid here, so every
// product answers unpaid unless a test marks it bought.
using System.Collections.Generic;
using UnityEngine;

public class InApp : MonoBehaviour
{
	bool m_valid;
	readonly HashSet<string> m_purchased = new HashSet<string>();

	public void Initialize() { m_valid = true; }

	public bool IsValid() { return m_valid; }

	public bool HasPurchased(string productId) { return m_purchased.Contains(productId); }

	// Test hook only; nothing in the game calls it.
	public void MarkPurchasedForTest(string productId) { m_purchased.Add(productId); }
}
