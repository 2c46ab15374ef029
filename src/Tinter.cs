/*
 * Flashes the colour of every Renderer and UI Graphic on its own GameObject between MinColor and
 * MaxColor over a repeating cycle of fade in, hold, fade out and off. Awake collects the
 * components, paints them MinColor and turns the phase lengths into cumulative end times; Update
 * advances the clock, wraps it at the cycle end and applies the blended colour. Count limits the
 * cycles: a negative Count runs without end, zero never animates, and a positive Count stops after
 * that many wraps.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

internal class Tinter : MonoBehaviour
{
	//-------------------------------------------------------------
	// MonoBehaviour
	
	void Awake()
	{
		m_renderers = new List<Renderer>();
		foreach (var renderer in gameObject.GetComponents<Renderer>())
		{
			m_renderers.Add(renderer);
			ApplyColor(renderer, MinColor);
		}

		m_graphics = new List<Graphic>();
		foreach (var graphic in gameObject.GetComponents<Graphic>())
		{
			m_graphics.Add(graphic);
			ApplyColor(graphic, MinColor);
		}

		m_elapsedSec = 0.0f;

		// With the default 0.3 s phases, fade in ends at 0.3, hold at 0.6, fade out at 0.9 and the
		// cycle at 1.2.
		m_inPoint = InSec;
		m_onPoint = m_inPoint + OnSec;
		m_outPoint = m_onPoint + OutSec;
		m_offPoint = m_outPoint + OffSec;

		m_remainCount = Count;

		// With no positive cycle length there is nothing to animate, so Update is switched off.
		if (m_offPoint <= 0.0f)
		{
			enabled = false;
		}
	}

	/// <summary>
	/// Paints everything MaxColor and refills the count; the clock is not rewound, so the next
	/// Update continues from the current phase.
	/// </summary>
	public void Reset()
	{
		foreach (var renderer in m_renderers)
		{
			ApplyColor(renderer, MaxColor);
		}

		foreach (var graphic in m_graphics)
		{
			ApplyColor(graphic, MaxColor);
		}

		m_remainCount = Count;
	}

	/// <summary>
	/// Count changes too, so a later Reset refills to this value.
	/// </summary>
	public void StartCount(int count)
	{
		Count = count;
		m_remainCount = count;
	}

	void Update()
	{
		//---
		// 제한 횟수

		// 횟수가 0 이하일 때
		if (0 <= Count && m_remainCount <= 0)
		{
			// Once the count runs out, colours stay at their last values.
			return; // 끝.
		}

		//---
		// Update

		m_elapsedSec += Time.deltaTime;

		//---
		// Reset

		if (m_offPoint <= m_elapsedSec)
		{
			// reset
			m_elapsedSec -= m_offPoint;

			// Each wrap uses one cycle; with Count 2 and defaults, the clock wraps at 1.2 and 2.4
			// s, colours are applied once more, and the next Update stops.
			if (0 < Count)
			{
				m_remainCount--;
			}
		}

		//---
		// Time

		var t = GetRatio();
		foreach (var renderer in m_renderers)
		{
			var color = GetColor(t);
			ApplyColor(renderer, color);
		}

		foreach (var graphic in m_graphics)
		{
			var color = GetColor(t);
			ApplyColor(graphic, color);
		}
	}

	//-------------------------------------------------------------

	float GetRatio()
	{
		// Phases are tested in order, and a zero-length phase is skipped by its positive-point
		// check; at 0.75 s with defaults, fade out gives 1 - (0.75 - 0.6) / 0.3 = 0.5.
		float ratio = 1.0f;

		if (0.0f < m_inPoint && m_elapsedSec <= m_inPoint)
		{
			// In
			ratio = m_elapsedSec / InSec;
		}
		else if (0.0f < m_onPoint && m_elapsedSec <= m_onPoint)
		{
			// On
			ratio = 1.0f;
		}
		else if (0.0f < m_outPoint && m_elapsedSec <= m_outPoint)
		{
			// Out
			ratio = 1.0f - (m_elapsedSec - m_onPoint) / OutSec;
		}
		else if (0.0f < m_offPoint)
		{
			// Off
			ratio = 0.0f;
		}

		return ratio;
	}

	Color GetColor(float t)
	{
		return Color.Lerp(MinColor, MaxColor, t);
	}

	void ApplyColor(Renderer r, Color color)
	{
		// Reading Renderer.material gives this renderer its own material instance, so the tint
		// does not reach other objects sharing the original.
		r.material.color = color;
	}

	void ApplyColor(Graphic g, Color color)
	{
		g.color = color;
	}

	//-------------------------------------------------------------

	public float InSec = 0.3f;
	public float OnSec = 0.3f;
	public float OutSec = 0.3f;
	public float OffSec = 0.3f;

	public Color MinColor = Color.clear;
	public Color MaxColor = Color.white;

	/// <summary>
	/// Negative means no limit on cycles.
	/// </summary>
	public int Count = -1;

	List<Renderer> m_renderers;
	List<Graphic> m_graphics;
	
	float m_elapsedSec;
	
	float m_inPoint;
	float m_onPoint;
	float m_outPoint;
	float m_offPoint;

	int m_remainCount;
}
