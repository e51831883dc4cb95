/*
 * Runs the shrine exchange window, where wish pieces are traded for a reward. Awake loads the
 * shrine list and shows its three costs. BtnClick starts an exchange, or opens a shortfall notice
 * whose callback runs HokoraExchange. HokoraExchange waits, then Play saves, requests the exchange
 * and closes the window without a sound. The closing fade ends in OnFadeOutComplete, which spawns
 * the reward effect. A tutorial step skips the server and runs a local coroutine instead.
 */
using System;
using System.Collections;
using UnityEngine;

public class HokoraWindowManager : WindowBase
{
	[SerializeField]
	private UILabel[] _NegaiCounts = new UILabel[3];

	public UILabel titleLabel;

	public UILabel detailLabel;

	public UILabel pieceCountLabel;

	public Transform gridTran;

	private ShrineData[] _shrine;

	/// <summary>
	/// True while an exchange runs. It blocks taps and closing, and makes OnFadeOutComplete show
	/// the reward instead of closing normally.
	/// </summary>
	private bool isClick;

	/// <summary>
	/// Cost of the chosen entry, sent to the server and then deducted locally.
	/// </summary>
	private int selectUseNegeiPoint;

	/// <summary>
	/// Reward fields from the exchange reply, read in OnFadeOutComplete.
	/// </summary>
	private string hitItemKind;

	private string hitItemId;

	private int hitItemCount;

	private bool isClose;

	private void Awake()
	{
		CommonFunc.CreateLoading(false);
		this.gridTran.gameObject.SetActive(false);
		this.pieceCountLabel.text = PlayerDataCenter.PlayerItemData.GetItemCount("2025002901").ToString();
		NetworkManager.RequestShrineList(delegate(bool b, ShrineObjectData data)
		{
			if (b)
			{
				this._shrine = data.data;
				for (int i = 0; i < this._NegaiCounts.Length; i++)
				{
					// The grid stays hidden under the loading overlay until the shrine list
					// arrives.
					this._NegaiCounts[i].text = data.data[i].crumb;
				}
				this.gridTran.gameObject.SetActive(true);
				CommonFunc.DeleteLoading(false);
			}
		});
	}

	private void Start()
	{
		if (CommonFunc.gameState == CommonFunc.GameState.EFFECT_OVERRAY)
		{
			CommonFunc.gameState = CommonFunc.GameState.NORMAL;
		}
		this.detailLabel.text = "島の精霊が住むふしぎなほこら。\n願いのかけらをたくさん集めて精霊の珠と交換しよう！";
		if (CommonFunc.TutorialNo == "3015100170")
		{
			GameObject gameObject = CommonFunc.CreateHand(base.transform.FindChild("Window/Grid/Negai0"), new Vector3(350f, 300f, 0f), true);
			gameObject.GetComponent<UIPanel>().startingRenderQueue = 5050;
		}
	}

	public override void CloseWindow()
	{
		if (this.isClick || this.isClose)
		{
			return;
		}
		// Closing is blocked during the shrine tutorial step.
		if (CommonFunc.TutorialNo == "3015100170")
		{
			return;
		}
		this.isClose = true;
		base.CloseWindow();
	}

	public void HokoraExchange()
	{
		CommonFunc.CreateLoading(false);
		CommonFunc.gameState = CommonFunc.GameState.EFFECT_OVERRAY;
		this.isClick = true;
		// Called by name. Besides BtnClick, it is also the callback the shortfall notice invokes.
		base.Invoke("Play", 0.3f);
	}

	public void Play()
	{
		if (CommonFunc.GetUIRoot().transform.FindChild("MarketGoldNotifyWindow") != null)
		{
			// Closes the shortfall notice if it is still open before the exchange runs.
			CommonFunc.GetUIRoot().transform.FindChild("MarketGoldNotifyWindow").GetComponent<MarketGoldNotifyWindow>().CloseWindowNoSe();
		}
		PlayerDataCenter.SavePlayerData(5, delegate(bool c)
		{
			NetworkManager.RequestShrineExec(this.selectUseNegeiPoint, delegate(bool b, ResponseObjectShrineExecObject data)
			{
				if (b)
				{
					PlayerDataCenter.PlayerItemData.RemoveItem("2025002901", this.selectUseNegeiPoint);
					SingletonMonoBehaviour<AnalysisManager>.Instance.SendEvent(AnalysisManager.EventType.LOTTERY, new object[0]);
					this.hitItemKind = data.data.kind;
					this.hitItemId = data.data.item_id;
					this.hitItemCount = int.Parse(data.data.num);
					NetworkManager.UpdatePresentList(null);
					CommonFunc.UpdateUI();
					// Closes without a sound, which leads on to OnFadeOutComplete and the reward
					// effect.
					base.CloseWindowNoSe();
				}
				else
				{
					// A failed exchange restores every state that BtnClick and HokoraExchange set,
					// so the user can try again.
					CommonFunc.gameState = CommonFunc.GameState.NORMAL;
					CommonFunc.DeleteLoading(false);
					this.isClick = false;
					foreach (Transform child in this.gridTran)
					{
						child.GetComponent<BoxCollider>().enabled = true;
					}
				}
			});
		});
	}

	public override void OnFadeOutComplete()
	{
		// A plain close, or no exchange in progress, takes the normal path.
		if (!this.isClick || this.isClose)
		{
			base.OnFadeOutComplete();
			return;
		}
		SoundManager.Instance.PlaySe(SoundManager.SeName.DecPiece, 1f, 1f);
		GameObject gameObject = UnityEngine.Object.Instantiate(ResourceManager.Load("Prefabs/Effect/HokoraExchange")) as GameObject;
		gameObject.transform.localScale = Vector3.one;
		gameObject.transform.localPosition = Vector3.zero;
		gameObject.name = "EffectHokora";
		if (this.hitItemKind == "0")
		{
			gameObject.GetComponent<HokoraExchange>().SetData("item_orb", this.hitItemCount, CommonConst.PresentKind.ORB);
		}
		else if (this.hitItemKind == "1")
		{
			gameObject.GetComponent<HokoraExchange>().SetData("item_gold", this.hitItemCount, CommonConst.PresentKind.GOLD);
		}
		else if (this.hitItemId.IndexOf("2032001") == 0)
		{
			gameObject.GetComponent<HokoraExchange>().SetData(this.hitItemId, this.hitItemCount, CommonConst.PresentKind.DECORATION);
		}
		else if (this.hitItemKind == "3")
		{
			gameObject.GetComponent<HokoraExchange>().SetData(this.hitItemId, this.hitItemCount, CommonConst.PresentKind.ITEM);
		}
		CommonFunc.DeleteLoading(false);
		// Destroys the window directly instead of calling the base fade-out handler.
		UnityEngine.Object.Destroy(base.gameObject);
	}

	public void BtnClick(GameObject obj)
	{
		// Multi-touch taps are ignored.
		if (Input.touchCount > 1)
		{
			return;
		}
		if (this.isClick || this.isClose)
		{
			return;
		}
		// The button name "NegaiN" gives N, the index into _shrine.
		int num = int.Parse(obj.name.Replace("Negai", string.Empty));
		int num2 = int.Parse(this._shrine[num].crumb);
		this.selectUseNegeiPoint = num2;
		// Entry 2 only beeps.
		if (num == 2)
		{
			SoundManager.Instance.PlaySe(SoundManager.SeName.BEEP, 1f, 1f);
			return;
		}
		if (CommonFunc.TutorialNo == "3015100170")
		{
			if (num != 0)
			{
				SoundManager.Instance.PlaySe(SoundManager.SeName.BEEP, 1f, 1f);
				return;
			}
			this.isClick = true;
			foreach (Transform transform in this.gridTran)
			{
				transform.GetComponent<BoxCollider>().enabled = false;
			}
			// The tutorial step skips the server and plays a local exchange.
			base.StartCoroutine(this.TutorialExchangeHokora(num2));
			return;
		}
		else
		{
			if (PlayerDataCenter.PlayerItemData.GetItemCount("2025002901") >= num2)
			{
				foreach (Transform transform2 in this.gridTran)
				{
					transform2.GetComponent<BoxCollider>().enabled = false;
				}
				SoundManager.Instance.PlaySe(SoundManager.SeName.Ok, 1f, 1f);
				this.HokoraExchange();
				this.isClick = true;
				return;
			}
			// Not enough pieces: the notice window can call HokoraExchange back, which also sets
			// isClick.
			this.selectUseNegeiPoint = num2;
			GameObject gameObject = CommonFunc.CreateWindow("Prefabs/Common/Window/MarketGoldNotifyWindow", "MarketGoldNotifyWindow", SoundManager.SeName.None, false);
			MarketGoldNotifyWindow component = gameObject.GetComponent<MarketGoldNotifyWindow>();
			component.SetData("2025002901", num2, MarketGoldNotifyWindow.WindowKind.PIECE);
			component.SetCallBack(base.gameObject, "HokoraExchange");
			this.isClick = false;
			return;
		}
	}

	private IEnumerator TutorialExchangeHokora(int useNegeiPoint)
	{
		SoundManager.Instance.PlaySe(SoundManager.SeName.Ok, 1f, 1f);
		yield return new WaitForSeconds(1.5f);
		GameObject effect = UnityEngine.Object.Instantiate(ResourceManager.Load("Prefabs/Effect/HokoraExchange")) as GameObject;
		effect.transform.localScale = Vector3.one;
		effect.transform.localPosition = Vector3.zero;
		effect.name = "EffectHokora";
		// The tutorial reward is fixed and given once. Pieces are deducted locally, and the window
		// is destroyed without a fade.
		effect.GetComponent<HokoraExchange>().SetData("2024002901", 1, CommonConst.PresentKind.ITEM);
		PlayerDataCenter.PlayerItemData.RemoveItem("2025002901", useNegeiPoint);
		CommonFunc.UpdateUI();
		UnityEngine.Object.Destroy(base.gameObject);
	}

	protected override void DoUpdate()
	{
	}
}
