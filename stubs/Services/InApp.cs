// Stand-in for the store's in-app billing (not any vendor's code): nothing is ever paid here, so every
// product answers unpaid.
using UnityEngine;

public class InApp : MonoBehaviour
{
	bool m_valid;

	public void Initialize() { m_valid = true; }

	public bool IsValid() { return m_valid; }

	public bool HasPurchased(string productId) { return false; }
}
