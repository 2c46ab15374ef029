/*
 * Helpers that search a GameObject's hierarchy depth-first for a child by name and take a
 * component from it, and that remove all of a GameObject's children. Each MonoBehaviour overload
 * forwards to its GameObject overload through mono.gameObject.
 */
using UnityEngine;

// GameObjectUtil

internal static class GameObjectUtil
{
	//--------------------------------------------------
	// Find

	public static T FindComponentInChildren<T>(MonoBehaviour mono, string name)
	{
		return FindComponentInChildren<T>(mono.gameObject, name);
	}

	public static T FindComponentInChildren<T>(this GameObject parent, string name)
	{
		var obj = FindObjectInChildren(parent, name);
		// No match gives default(T), which is null for component types.
		if (obj == null)
		{
			return default(T);
		}

		return obj.GetComponent<T>();
	}

	public static GameObject FindObjectInChildren(MonoBehaviour mono, string name)
	{
		return FindObjectInChildren(mono.gameObject, name);
	}

	public static GameObject FindObjectInChildren(GameObject parent, string name)
	{
		if (parent == null)
		{
			// A null parent returns null.
			return parent;
		}

		// 내가 찾는 녀석.
		if (parent.name == name)
		{
			// The root is compared case-sensitively, while children below are compared ignoring
			// case.
			return parent;
		}

		// Pre-order depth-first: a child is checked, then its whole subtree, before the next
		// sibling, so the first match in that order wins.
		for (var n = 0; n < parent.transform.childCount; ++n)
		{
			var childTransform = parent.transform.GetChild(n);
			var child = childTransform.gameObject;
			if (child.name.ToLower() == name.ToLower())
			{
				return child;
			}

			// 재귀.
			var grandson = FindObjectInChildren(child, name);
			// Unity's bool conversion of a GameObject is false for null or destroyed objects.
			if (grandson)
			{
				return grandson;
			}
		}

		// 못찾음.
		return null;
	}

	//--------------------------------------------------
	// Remove

	public static void RemoveChildren(MonoBehaviour mono)
	{
		if (mono == null)
			return;

		RemoveChildren(mono.gameObject);
	}

	public static void RemoveChildren(GameObject parent)
	{
		if (parent == null)
			return;

		for (var n = parent.transform.childCount - 1; 0 <= n; --n)
		{
			var childTransform = parent.transform.GetChild(n);
			var child = childTransform.gameObject;
			GameObject.Destroy(child); // MonoBehaviour.
		}

		// Destroy takes effect at frame end, so the children would still be counted until then;
		// detaching them makes childCount read zero at once.
		parent.transform.DetachChildren();
	}
}
