/*
 * Pulses a RectTransform's x and y scale using an Updater: while rising or holding, scale moves
 * from From toward Scale, and while falling it returns from Scale toward To as the ratio drops. It
 * starts by itself when AutoStart is set, otherwise on StartUpdate, and disables itself once a
 * non-looping Updater finishes.
 */
using UnityEngine;

public class Scaler : MonoBehaviour
{
	//-----------------------------------------------------
	// MonoBehaviour
	
	void Awake()
	{
		Scale = Mathf.Max(0.0f, Scale);

		m_transform = transform as RectTransform;
		// Every ratio multiplies this scale captured in Awake, not the current one.
		m_baseScale = m_transform.localScale;

		enabled = AutoStart;
		ScaleSetting.Initialize();
	}

	void Update()
	{
		ScaleSetting.Update(Time.deltaTime);
		float progress = ScaleSetting.GetRatio();

		float ratio = 1.0f;
		if (ScaleSetting.IsUp())
		{
			// With From 1 and Scale 1.3, a ratio of 0.5 gives 1.15.
			ratio = Mathf.Lerp(From, Scale, progress);
		}
		else
		{
			ratio = Mathf.Lerp(To, Scale, progress);
		}
		SetScale(ratio);

		if(ScaleSetting.IsFinished())
		{
			enabled = false;
		}
	}

	//-----------------------------------------------------

	public Updater ScaleSetting;
	public float From = 1.0f;
	public float Scale = 1.3f;
	public float To = 1.0f;

	public bool AutoStart;

	public void StartUpdate()
	{
		enabled = true;

		ScaleSetting.Initialize();
		SetScale(From);
	}

	private void SetScale(float ratio)
	{
		// Scale은 x, y만 조작.
		var scale = m_baseScale * ratio;
		// Base (2, 2, 1) at ratio 1.3 becomes (2.6, 2.6, 1).
		scale.z = m_baseScale.z;

		m_transform.localScale = scale;
	}

	RectTransform m_transform;
	Vector3 m_baseScale;
}
