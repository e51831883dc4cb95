/*
 * Placed decoration. A tap plays a sound. A long tap on the player's own island starts moving it:
 * it hands its area, partition and size (set by setData) to a MoveObject UI, renames itself and
 * runs the touch manager's move coroutine. In scenes whose name contains DebugDecorationTest, it
 * also picks itself under the mouse and plays its select animation or button scaling.
 */
using System;
using UnityEngine;

public class DecorationBase : MonoBehaviour
{
    private string prefabName;
    private string areaNo;
    private int partitionNo;
    private int objSize;

	private bool _isDebug;

	private Camera _DebugCamera;

	private ButtonScale _DebugButton;

	private Animation _DebugAnime;

	public bool longTapFlg;

	public DecorationBase()
	{
	}

	public void setData(string areaNo, int partitionNo, int objSize)
	{
		this.areaNo = areaNo;
		this.partitionNo = partitionNo;
		this.objSize = objSize;
	}

	private void Start()
	{
		if (Application.loadedLevelName.Contains("DebugDecorationTest"))
		{
			this._DebugCamera = GameObject.Find("MainCamera").GetComponent<Camera>();

			base.gameObject.GetComponent<BoxCollider2D>().isTrigger = true;
			this._DebugButton = base.GetComponent<ButtonScale>();
			this._DebugAnime = base.GetComponentInChildren<Animation>();

			this._isDebug = true;
		}
	}

	/// <summary>
	/// Debug only. A mouse click converted to world space must overlap some 2D collider, and a
	/// downward raycast from that point then gives the hit object's name. Every decoration checks
	/// that name, and only the one whose name matches reacts.
	/// </summary>
	private void Update()
	{
		if (this._isDebug)
		{
			if (Input.GetMouseButtonDown(0))
			{
				Vector3 vector = this._DebugCamera.ScreenToWorldPoint(Input.mousePosition);

				Collider2D collider2D = Physics2D.OverlapPoint(vector);
				if (collider2D)
				{
					RaycastHit2D raycastHit2D = Physics2D.Raycast(vector, -Vector2.up);

					if (raycastHit2D)
					{
						GameObject gameObject = raycastHit2D.transform.gameObject;

						this.OnClickButton(gameObject.name);
					}
				}
			}
		}
	}

	public void OnClickButton(string name)
	{
		if (this.gameObject.name == name)
		{
			// Animation clips take priority; a decoration without clips falls back to
			// ButtonScale's press effect.
			if (this._DebugAnime.GetClipCount() > 0)
			{
				MonoBehaviour.print("アニメーション再生");
				this._DebugAnime.Play("select");
			}
			else
			{
				MonoBehaviour.print("ボタンスケーリング再生");
				this._DebugButton.OnPress(true);
			}
		}
	}

	public void OnClickEvent()
	{
		SoundManager.Instance.PlaySe(SoundManager.SeName.TapBalloon, 1f, 1f);
	}

	/// <summary>
	/// Ignored off the player's island. longTapFlg blocks repeat starts until MoveEnd clears it,
	/// and nothing happens while an item is being dragged.
	/// </summary>
	private void OnLongTapEvent()
	{
		if (CommonFunc.islandKind != CommonConst.IslandKind.LEGINA_ISLAND)
		{
			return;
		}
		if (!this.longTapFlg && CommonFunc.dragItem == null)
		{
			SoundManager.Instance.PlaySe(SoundManager.SeName.MoveBuilding, 1f, 1f);
			this.longTapFlg = true;
			TouchEventManager.MouseUpCheckSkipFlg = true;
			TouchEventManager.DragFlg = true;
			MoveObject moveObject = CommonFunc.SetMoveObjectUI(base.gameObject, null);
			moveObject.GetComponent<MoveObject>().SetData(false, CommonConst.ShopKind.DECORARION, CommonConst.MoveType.DECORARION, this.gameObject.name, this.objSize);
			moveObject.GetComponent<MoveObject>().SetBuildData(true, this.areaNo, this.partitionNo);
			// The original name has already been passed to the move UI before this rename.
			this.gameObject.name = "MoveDecoration";
			base.StartCoroutine(CommonFunc.GetSceneRootTran().GetComponent<TouchEventManager>().MoveDecoration());
		}
	}

	private void OnLongTapEventEnd()
	{
	}

	private void OnLogTapMove()
	{
	}

	/// <summary>
	/// Clears longTapFlg so another long tap can start a move.
	/// </summary>
	private void MoveEnd()
	{
		this.longTapFlg = false;
	}
}
