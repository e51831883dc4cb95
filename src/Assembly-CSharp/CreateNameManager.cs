/*
 * Name-entry form. The OK button starts disabled and grey. OnChangeName enables it only while the
 * trimmed input is non-empty, and Done passes the trimmed name to the callback set through
 * SetOnClickOK.
 */
using System;
using UnityEngine;

public class CreateNameManager : MonoBehaviour
{
	[SerializeField]
	private UIInput nameInput;

	[SerializeField]
	private GameObject okBtn;

	[SerializeField]
	private UILabel okLabel;

	private Action<string> OnClickOk;

	public CreateNameManager()
	{
	}

	public void Awake()
	{
		this.okBtn.GetComponent<BoxCollider>().enabled = false;
		this.okBtn.GetComponent<UISprite>().spriteName = "btt_L_base_bk";
	}

	public void SetOnClickOK(Action<string> f)
	{
		this.OnClickOk = f;
	}

	/// <summary>
	/// SetOnClickOK must be called first; invoking a null delegate throws.
	/// </summary>
	public void Done()
	{
		string text = this.nameInput.value.Trim();
		Debug.Log(text + "で登録");
		this.OnClickOk(text);
	}

	public void OnChangeName()
	{
		if (this.nameInput.value.Trim().Length > 0)
		{
			this.okBtn.GetComponent<BoxCollider>().enabled = true;
			this.okBtn.GetComponent<UISprite>().spriteName = "btt_L_base_gr";
		}
		else
		{
			this.okBtn.GetComponent<BoxCollider>().enabled = false;
			this.okBtn.GetComponent<UISprite>().spriteName = "btt_L_base_bk";
		}
	}
}
