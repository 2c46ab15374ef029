/*
 * Serializable timing curve in three phases, rising over UpSec, holding over OnSec and falling
 * over DownSec, which Initialize stores as cumulative end points. Update advances elapsed time,
 * wrapping at the cycle length when Loop is set, and GetRatio maps that time to a value from 0 to
 * 1. Initialize must run again after the public lengths change, as Scaler does in Awake and
 * StartUpdate.
 */
using System;
using UnityEngine;

[Serializable]
public class Updater
{
	//--------------------------------------------------------------
	// Constructor

	public Updater()
	{
		// 기본값 초기화.
		Initialize();
	}

	//--------------------------------------------------------------

	public void Initialize()
	{
		// Negative lengths are clamped to zero.
		UpSec = Mathf.Max(0.0f, UpSec);
		OnSec = Mathf.Max(0.0f, OnSec);
		DownSec = Mathf.Max(0.0f, DownSec);

		m_upPoint = UpSec;
		m_onPoint = OnSec + m_upPoint;
		// Defaults 0.1, 0.2 and 0.1 give points 0.1, 0.3 and 0.4.
		m_downPoint = DownSec + m_onPoint;

		m_elapsedSec = 0.0f;
	}

	public void Update(float delta)
	{
		// Time also stops advancing once a non-looping run has passed its end.
		if (m_downPoint <= 0.0f || IsFinished())
		{
			return; // 0으로 나누기 방지.
		}

		m_elapsedSec += delta;

		if (Loop)
		{
			// Time stays inside one cycle: 0.45 with a 0.4 cycle becomes 0.05.
			m_elapsedSec = m_elapsedSec % m_downPoint;
		}
	}

	/// <summary>
	/// Jumps to the start of the falling phase; when already falling, nothing changes.
	/// </summary>
	public void FadeOut()
	{
		if (m_elapsedSec < m_onPoint)
		{
			// 이제 Down.
			m_elapsedSec = m_onPoint;
		}
	}

	/// <summary>
	/// At 0.35 with defaults: 1 - (0.35 - 0.3) / 0.1 = 0.5; past the end it returns 0.
	/// </summary>
	public float GetRatio()
	{
		float ratio = 0.0f;
		if (0.0f < UpSec && m_elapsedSec <= m_upPoint)
		{
			// Up Interval.
			ratio = m_elapsedSec / UpSec;
		}
		else if (0.0f < OnSec && m_elapsedSec <= m_onPoint)
		{
			// On Interval.
			ratio = 1.0f;
		}
		else if (0.0f < DownSec && m_elapsedSec <= m_downPoint)
		{
			// Down Interval.
			ratio = 1.0f - ((m_elapsedSec - m_onPoint) / DownSec);
		}

		return ratio;
	}

	public bool IsUp()
	{
		// True through both the rise and the hold.
		return m_elapsedSec <= m_onPoint;
	}

	public bool IsDown()
	{
		return (m_onPoint < m_elapsedSec);
	}

	public bool IsFinished()
	{
		// A looping Updater never finishes, because Update wraps its time.
		return m_downPoint < m_elapsedSec && !Loop;
	}

	public float GetCycle()
	{
		return m_downPoint;
	}

	//--------------------------------------------------------------

	public float UpSec = 0.1f;
	public float OnSec = 0.2f;
	public float DownSec = 0.1f;
	public bool Loop;

	float m_upPoint;
	float m_onPoint;
	float m_downPoint;

	float m_elapsedSec;
}
