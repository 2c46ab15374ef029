/*
 * Shortcuts for UI objects: visibility is the GameObject's own active flag, enabling sets
 * interactable on each Selectable beneath it, SetNumberAbove shows a number only above a
 * threshold, and FindDialog returns the single scene instance of a type, inactive ones included.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

// UIUtil

public static class UIUtil
{
	//-------------------------------------------------------
	// Visible

	public static bool IsVisible(Behaviour behaviour)
	{
		return IsVisible(behaviour.gameObject);
	}

	public static bool IsVisible(GameObject gameObject)
	{
		// activeSelf ignores parents, so this can be true while an inactive parent still hides the
		// object.
		return gameObject.activeSelf;
	}

	public static void ToggleVisible(Behaviour behaviour)
	{
		ToggleVisible(behaviour.gameObject);
	}

	public static void ToggleVisible(GameObject gameObject)
	{
		var visible = IsVisible(gameObject);
		SetVisible(gameObject, !visible);
	}

	public static void SetVisible(this Behaviour behaviour, bool on)
	{
		SetVisible(behaviour.gameObject, on);
	}

	public static void SetVisible(this GameObject gameObject, bool on)
	{
		gameObject.SetActive(on);
	}

	//-------------------------------------------------------
	// Label

	public static void SetNumberAbove(Text control, int number, int threshold = 0)
	{
		// Strictly greater: with threshold 0, 5 shows "5", while 0 or a negative clears the text.
		if (threshold < number)
		{
			control.text = string.Format("{0}", number);
		}
		else
		{
			control.text = string.Empty;
		}
	}

	//-------------------------------------------------------
	// Interaction

	public static void SetEnable(Behaviour behaviour, bool on)
	{
		SetEnable(behaviour.gameObject, on);
	}

	public static void SetEnable(GameObject gameObject, bool on)
	{
		// Includes the object itself but by default skips inactive children, whose interactable
		// state stays unchanged.
		var selectables = gameObject.GetComponentsInChildren<Selectable>();
		foreach (var selectable in selectables)
		{
			selectable.interactable = on;
		}
	}

	//-------------------------------------------------------
	// Dialog

	public static T FindDialog<T>() where T : MonoBehaviour
	{
		// FindObjectsOfTypeAll also returns inactive objects and assets such as prefabs; the
		// RemoveAll drops those whose scene has no name, keeping scene objects.
		var allDialogs = new List<T>(Resources.FindObjectsOfTypeAll<T>());
		allDialogs.RemoveAll(x => x.gameObject.scene.name == null);

		// Zero matches and several matches both give null.
		if (allDialogs.Count == 1)
		{
			return allDialogs[0];
		}

		return default(T);
	}
}
