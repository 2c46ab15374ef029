/*
 * At Start only, widens this RectTransform to the preferred width of its Text, keeping the height;
 * later text changes do not resize it.
 */
using UnityEngine;
using UnityEngine.UI;

internal class TextSizer : MonoBehaviour
{
	//-------------------------------------------------------
	// MonoBehaviour

	void Awake()
	{
		m_transform = transform as RectTransform;
		m_text = GetComponent<Text>();
	}

	void Start()
	{
		// The as cast yields null without a RectTransform, and then nothing is resized.
		if (m_transform)
		{
			var size = m_transform.sizeDelta;
			size.x = m_text.preferredWidth;

			m_transform.sizeDelta = size;
		}
	}

	RectTransform m_transform;
	Text m_text;
}
