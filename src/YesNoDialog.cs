/*
 * Runs a two-button confirmation dialog whose parts are found under children named Subject, Text,
 * Yes and No. Initialize, run from Awake, looks each part up only while its field is still null,
 * and hooks the buttons to handlers that run the stored delegate and then hide the dialog. Callers
 * set texts and delegates, then call Show.
 */
using UnityEngine;
using UnityEngine.UI;

public class YesNoDialog : MonoBehaviour
{
	//------------------------------------------------------------
	// MonoBehavior

	virtual protected void Awake()
	{
		Initialize();
	}

	//------------------------------------------------------------

	protected virtual void Initialize()
	{
		//---
		// Find UI

		if (m_subject == null)
		{
			m_subject = GameObjectUtil.FindComponentInChildren<Text>(this, "Subject");
		}

		if (m_text == null)
		{
			m_text = GameObjectUtil.FindComponentInChildren<Text>(this, "Text");
		}

		if (m_yes == null)
		{
			m_yes = GameObjectUtil.FindComponentInChildren<Button>(this, "Yes");

			// The listener is added only when the button is looked up here, so a second Initialize
			// call does not register it twice.
			m_yes.onClick.AddListener(OnYesClicked);
		}

		if (m_no == null)
		{
			m_no = GameObjectUtil.FindComponentInChildren<Button>(this, "No");

			m_no.onClick.AddListener(OnNoClicked);
		}
	}

	/// <summary>
	/// Delegates stay until replaced, so a reused dialog keeps earlier callbacks; passing null
	/// clears one.
	/// </summary>
	public void SetYesDelegate(YesNoDialogDelegate onYes)
	{
		m_onYes = onYes;
	}

	public void SetNoDelegate(YesNoDialogDelegate onNo)
	{
		m_onNo = onNo;
	}

	public void SetSubject(string text)
	{
		m_subject.text = text;
	}

	public void SetText(string text)
	{
		m_text.text = text;
	}

	public void SetYesText(string text)
	{
		// A button without a Text child keeps its label unchanged.
		var label = m_yes.GetComponentInChildren<Text>();
		if (label != null)
		{
			label.text = text;
		}
	}

	public void SetNoText(string text)
	{
		var label = m_no.GetComponentInChildren<Text>();
		if (label != null)
		{
			label.text = text;
		}
	}

	private void OnYesClicked()
	{
		if (m_onYes != null)
		{
			// The delegate runs before Hide, while the dialog is still active.
			m_onYes();
		}

		Hide();
	}

	private void OnNoClicked()
	{
		if (m_onNo != null)
		{
			m_onNo();
		}

		Hide();
	}

	public void Show()
	{
		gameObject.SetActive(true);
	}

	public void Hide()
	{
		gameObject.SetActive(false);
	}

	protected Text m_subject;
	protected Text m_text;
	protected Button m_yes;
	protected Button m_no;

	protected YesNoDialogDelegate m_onYes;
	protected YesNoDialogDelegate m_onNo;
}
