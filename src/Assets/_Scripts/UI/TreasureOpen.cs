/*
 * Shows a treasure chest opening and, after a click, flies the reward to its place in the UI.
 * SetData stores the reward and sets the icon. Update ignores clicks for the first waitTime
 * seconds, then on the first mouse release spawns an EffectItem for items or an ExpStar for gold,
 * orbs and decorations at the icon's screen position and fades the chest. The effect's callback
 * MoveEnd destroys this object, and OnDestroy restores auto save and the normal game state.
 */
using UnityEngine;
using System.Collections;

/// <summary>
/// 宝箱開ける
/// </summary>
public class TreasureOpen : MonoBehaviour {
	public UISprite treasureSprite;

	[SerializeField]
	MeshRenderer _treasureMeshRenderer;

	[SerializeField]
	ParticleSystemRenderer _particleRenderer;

	public MeshRenderer[] lights;
	public Animation treasureAnimation;
	public GameObject overrayCamera;
	private float nowTime;
	/// <summary>
	/// Seconds from the first Update before a click is accepted; nowTime counts up each frame.
	/// </summary>
	private float waitTime = 2;
	private bool isWait = true;
	private bool isClick = false;
	private string animName = "Take 001";
	string itemId;
	CommonConst.PresentKind kind;
	int count;
	void Awake()
	{
		// Particles start fully transparent; animationControl fades them in as the chest opens.
		_particleRenderer.sharedMaterial.SetColor("_Color", new Color(1.0f,1.0f,1.0f,0.0f));
	}
	public void SetData(CommonConst.PresentKind kind, string itemId, int count)
	{
		SoundManager.Instance.PlaySe(SoundManager.SeName.Treasure);
		this.kind = kind;
		this.itemId = itemId;
		this.count = count;

		CommonFunc.SetItemTexture(treasureSprite, itemId);

		treasureSprite.transform.localScale = new Vector3(1.2f, 1.2f, 1.2f);
	}
	
	public void Update()
	{
		nowTime += Time.deltaTime;
		if (nowTime >= waitTime)
			isWait = false;

		if (!isWait&&Input.GetMouseButtonUp(0))
		{
			// isClick makes the reward spawn only once even if the player clicks again during the
			// fade.
			if (!isClick)
			{
				isClick = true;
				CommonFunc.UIWindow = null;
				// Maps the icon from overlay camera space to UI camera world space so the reward
				// appears where the icon is drawn; z -3 puts it in front.
				Vector3 pos = overrayCamera.GetComponent<Camera>().WorldToScreenPoint(treasureSprite.transform.position);
				pos = CommonFunc.GetUICamera().GetComponent<Camera>().ScreenToWorldPoint(pos);
				pos.z = -3;
				if (kind == CommonConst.PresentKind.ITEM)
				{
					GameObject item = Instantiate(ResourceManager.Load("Prefabs/Common/UI/EffectItem"), pos, Quaternion.identity) as GameObject;
					item.name = "EffectItem";
					item.transform.parent = GameObject.Find("UI Root").transform;
					item.transform.localScale = Vector3.one;
					item.transform.FindChild("Star").GetComponent<UISprite>().SetRect(0, 0, treasureSprite.width, treasureSprite.height);
					item.transform.FindChild("Star").transform.localPosition = Vector3.zero;
					item.transform.FindChild("Count").transform.localPosition += new Vector3(40, -20, 0);
					EffectItem effectItem = item.GetComponent<EffectItem>();
					if (MasterDataCenter.getMasterItem[itemId].Kind == "0")
					{
						effectItem.SetItem(itemId, count, false, false);
					}
					else
					{
						effectItem.SetItem(itemId, count, true, false);
					}
					//アイコン消去
					treasureSprite.gameObject.SetActive(false);

					// MoveEnd runs when the effect reaches ItemMovePoint, which removes this
					// window.
					effectItem.SetCallBack(MoveEnd);
					item.layer = 15;
					item.GetComponent<UIPanel>().depth = 25;
					item.GetComponent<UIPanel>().startingRenderQueue = 3700;
					effectItem.Move(GameObject.Find("ItemMovePoint").transform.position, false);
				}
				else
				{
					GameObject exp = Instantiate(ResourceManager.Load("Prefabs/Common/UI/ExpStar"), pos, Quaternion.identity) as GameObject;
					exp.name = "ExpStar";
					exp.transform.parent = GameObject.Find("UI Root").transform;
					exp.transform.localScale = Vector3.one;
					exp.transform.FindChild("Icon").GetComponent<UISprite>().SetRect(0, 0, treasureSprite.width, treasureSprite.height);
					exp.transform.FindChild("Icon").transform.localPosition = Vector3.zero;
					ExpStarObject star = exp.GetComponent<ExpStarObject>();
					star.SetCallBack(MoveEnd);
					exp.layer = 15;

					//アイコン消去
					treasureSprite.gameObject.SetActive(false);

					// Gold and orbs use the item texture. Decorations use their master icon name
					// and also show the count on the Value label. Any other kind sets no data and
					// never calls MoveUIObj.
					if (kind == CommonConst.PresentKind.GOLD)
					{
						CommonFunc.SetItemTexture(exp.transform.FindChild("Icon").GetComponent<UISprite>(), itemId);
						star.SetData(count, CommonConst.MoveUIObjectKind.GOLD, false);

						star.MoveUIObj();
					}
					else if (kind == CommonConst.PresentKind.ORB)
					{
						CommonFunc.SetItemTexture(exp.transform.FindChild("Icon").GetComponent<UISprite>(), itemId);
						star.SetData(count, CommonConst.MoveUIObjectKind.ORB, false);

						star.MoveUIObj();
					}
					else if (kind == CommonConst.PresentKind.DECORATION)
					{
						CommonFunc.SetItemTexture(exp.transform.FindChild("Icon").GetComponent<UISprite>(), MasterDataCenter.getMasterDecoration[itemId].IconName);
						star.transform.FindChild("Icon").GetComponent<UISprite>().MakePixelPerfect();
						star.transform.FindChild("Value").GetComponent<UILabel>().text = count.ToString();
						star.SetData(count, CommonConst.MoveUIObjectKind.STOCK, false);

						star.MoveUIObj();
					}

					star.transform.FindChild("Value").transform.localPosition += new Vector3(40, -20, 0);
				}



				//背景薄くして宝箱を消す
				StartFadeout();
			}
		}
		animationControl();
	}

	/// <summary>
	/// Completion callback from the reward effect; destroying this object triggers OnDestroy.
	/// </summary>
	public void MoveEnd()
	{
		CommonFunc.UpdateUI();
		Destroy(gameObject);
	}

	public void StartFadeout()
	{
		StartCoroutine(StartFadeoutSub());
	}

	public IEnumerator StartFadeoutSub()
	{
		transform.FindChild("Panel/BgCommon").GetComponent<TweenAlpha>().duration = 0.5f;
		transform.FindChild("Panel/BgCommon").GetComponent<TweenAlpha>().PlayReverse();


		// Chest and particles fade over 0.5 s with alpha timer/time, so after 0.25 s alpha is 0.5.
		// Mathf.Max makes the last frame exactly 0.
		float time = 0.5f;
		float timer = time;
		while (timer > 0)
        {
            timer -= Time.deltaTime;
            timer = Mathf.Max(0, timer);

			Color col = new Color(1.0f, 1.0f, 1.0f, timer / time);
			_treasureMeshRenderer.sharedMaterial.SetColor("_Color", col);
			_particleRenderer.sharedMaterial.SetColor("_Color", col);

			yield return null;
		}
	}

	void animationControl()
	{

		// Particles fade in between normalized times 19/27 and 21/27. At 20/27, InverseLerp gives
		// 0.5, so the particles are half visible and the first light is half faded.
		float particleStart = 19.0f / 27.0f;
		float particleEnd = 21.0f / 27.0f;
		if (treasureAnimation[animName].normalizedTime > particleStart)
		{
			// InverseLerp clamps to 1 past the window, so later frames keep particles fully
			// visible and the light hidden.
			float parcentage = Mathf.InverseLerp(particleStart, particleEnd, treasureAnimation[animName].normalizedTime);
			Debug.Log("fade " + parcentage);
			_particleRenderer.sharedMaterial.SetColor("_Color", new Color(1.0f, 1.0f, 1.0f, parcentage));
			lights[0].sharedMaterial.SetColor("_Color", new Color(1.0f,1.0f,1.0f,(1.0f-parcentage)));
		}
	}
	/// <summary>
	/// Runs however this object is destroyed and hands control back to normal play.
	/// </summary>
	public void OnDestroy()
	{
		CommonFunc.IsAutoSave = true;
		CommonFunc.UpdateUI();
		CommonFunc.gameState = CommonFunc.GameState.NORMAL;
	}

	/// <summary>
	/// Shared materials outlive this object, so they are set back to white for the next chest.
	/// </summary>
	void OnDisable()
	{
		//元に戻す
		_treasureMeshRenderer.sharedMaterial.SetColor("_Color", Color.white);
		_particleRenderer.sharedMaterial.SetColor("_Color", Color.white);
		lights[0].sharedMaterial.SetColor("_Color", Color.white);
	}
}
