/*
 * Spins this RectTransform about its Y axis at DegreePerSec degrees per second, stepping in
 * FixedUpdate, and switches itself off in Awake when the speed is within 0.0001 of zero.
 */
using UnityEngine;
using UnityEngine.UI;

internal class RotatorY : MonoBehaviour
{
	//-----------------------------------------------------
	// MonoBehaviour

	void Awake()
	{
		m_transform = transform as RectTransform;

		// 거의 0에 가깝다면 비활성.
		if(Mathf.Abs(DegreePerSec) <= 0.0001f)
		{
			enabled = false;
		}
	}

	void FixedUpdate()
	{
		Vector3 angles = m_transform.eulerAngles;
		// At 90 degrees per second and a 0.02 s fixed step, each step adds 1.8 degrees.
		float degree = DegreePerSec * Time.fixedDeltaTime;
		angles.y = m_transform.eulerAngles.y + degree;
		m_transform.eulerAngles = angles;
	}

	//-----------------------------------------------------

	public float DegreePerSec;

	RectTransform m_transform;
}
