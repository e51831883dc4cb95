/*
 * Fills a grid with signpost plates for every area except the current scene by cloning a template
 * plate, then destroys the template. Plates for areas that fail their system check are disabled
 * and blank. A click on a plate runs MoveArea, which during listed tutorial steps accepts only one
 * area, then disables all plates and changes to the scene named by the plate. Closing is refused
 * while loading or in a tutorial, and runs the base close once.
 */
using UnityEngine;

/// <summary>
/// 看板マネージャクラス
/// SingpostWindowに付いている
/// </summary>
public class SignpostWindowManager : WindowBase
{
	/// <summary>
	/// プレート
	/// </summary>
	public GameObject plate;
	
	/// <summary>
	/// プレートグリッド
	/// </summary>
	public UIGrid plateGrid;
	
	/// <summary>
	/// 閉じるフラグ
	/// </summary>
	private bool isClose = false;
	
	/// <summary>
	/// シーン切り変えフラグ
	/// </summary>
	private bool isSceneChange = false;
	
	/// <summary>
	/// Awake
	/// </summary>
	private void Awake()
	{
		// Each area's unlock comes from its own system check, and the current scene gets no plate.
		if (Application.loadedLevelName != "AreaHome") {
			CreateSignpostArea("AreaHome", CommonFunc.SystemOpenCheckSystem("6010200032"));
		}
		if (Application.loadedLevelName != "AreaForest") {
			CreateSignpostArea("AreaForest", CommonFunc.SystemOpenCheckSystem("6010200033"));
		}
		if (Application.loadedLevelName != "AreaTown") {
			CreateSignpostArea("AreaTown", CommonFunc.SystemOpenCheckSystem("6010200034"));
		}
		if (Application.loadedLevelName != "AreaBeach") {
			CreateSignpostArea("AreaBeach", CommonFunc.SystemOpenCheckSystem("6010200035"));
		}
		if (Application.loadedLevelName != "AreaMine") {
			CreateSignpostArea("AreaMine", CommonFunc.SystemOpenCheckSystem("6010200036"));
		}
		if (Application.loadedLevelName != "AreaRemains") {
			CreateSignpostArea("AreaRemains", CommonFunc.SystemOpenCheckSystem("6010200037"));
		}
		// Destroyed after all clones exist; the clones are independent copies.
		Destroy(plate);
		
		// Layout runs 0.1 s later, after the template's Destroy has taken effect.
		Invoke("Reposition", 0.1f);
	}
	
	/// <summary>
	/// リポジション
	/// </summary>
	private void Reposition()
	{
		plateGrid.Reposition();
	}
	
	/// <summary>
	/// エリア移行
	/// </summary>
	/// <param name='obj'>
	/// Object
	/// </param>
	public void MoveArea(GameObject obj)
	{
		// Ignores further clicks once a scene change has started.
		if (isSceneChange) {
			return;
		}
		
		// チュートリアル中の場所指定
		if (CommonFunc.TutorialNo != null) {
			if (CommonFunc.TutorialNo == "3015100240") {
				if (obj.name != "AreaForest") {
					SoundManager.Instance.PlaySe(SoundManager.SeName.BEEP, 1f, 1f);
					return;
				}
			}
			else if (CommonFunc.TutorialNo == "3015100250") {
				if (obj.name != "AreaHome") {
					SoundManager.Instance.PlaySe(SoundManager.SeName.BEEP, 1f, 1f);
					return;
				}
			}
			else if (CommonFunc.TutorialNo == "3015100260") {
				if (obj.name != "AreaTown") {
					SoundManager.Instance.PlaySe(SoundManager.SeName.BEEP, 1f, 1f);
					return;
				}
			}
			else if (CommonFunc.TutorialNo == "3015100270") {
				if (obj.name != "AreaForest") {
					SoundManager.Instance.PlaySe(SoundManager.SeName.BEEP, 1f, 1f);
					return;
				}
			}
			else if (CommonFunc.TutorialNo == "3015100280") {
				if (obj.name != "AreaTown") {
					SoundManager.Instance.PlaySe(SoundManager.SeName.BEEP, 1f, 1f);
					return;
				}
			}
			CommonFunc.gameState = CommonFunc.GameState.EVENT_SCENE_CHANGE_WAIT;
		}
		
		// Disables every plate's collider so no second change can be triggered.
		foreach (Transform t in plateGrid.transform) {
			t.GetComponent<BoxCollider>().enabled = false;
		}
		
		isSceneChange = true;
		
		SoundManager.Instance.PlaySe(SoundManager.SeName.Ok, 1f, 1f);
	
		// The plate's name is the scene name, set in CreateSignpostArea.
		CommonFunc.SceneChange(obj.name);
	}
	
	/// <summary>
	/// 看板を作る
	/// </summary>
	public void CreateSignpostArea(string areaName, bool isAble)
	{
		GameObject obj = Instantiate(plate) as GameObject;
		obj.transform.parent = plateGrid.transform;
		obj.transform.localScale = Vector3.one;
		UISprite sprite = obj.GetComponent<UISprite>();
		// Locked plates get the generic sprite, no collider and an empty label, so they cannot be
		// clicked.
		if (!isAble) {
			sprite.spriteName = "btt_not_open_ita";
			obj.GetComponent<BoxCollider>().enabled = false;
			obj.transform.FindChild("Label").GetComponent<UILabel>().text = string.Empty;
		}
		else {
			//ここにエリア別のスプライトを入れる
			obj.transform.FindChild("Label").GetComponent<UILabel>().text =  CommonFunc.GetSceneName(areaName);
			if (areaName == "AreaHome") {
				sprite.spriteName = "btt_home_ita";
			}
			else if (areaName == "AreaForest") {
				sprite.spriteName = "btt_forest_ita";
			}
			else if (areaName == "AreaTown") {
				sprite.spriteName = "btt_town_ita";
			}
			else if (areaName == "AreaBeach") {
				sprite.spriteName = "btt_beach_ita";
			}
			else if (areaName == "AreaMine") {
				sprite.spriteName = "btt_mine_ita";
			}
			else if (areaName == "AreaRemains") {
				sprite.spriteName = "btt_remains_ita";
			}
		}
		// MoveArea relies on this name to choose the scene; SetActive makes the clone visible
		// whatever the template's state.
		obj.name = areaName;
		obj.SetActive(true);
		
		
		// The hand marks the same area that MoveArea accepts for each tutorial step.
		if (CommonFunc.TutorialNo == "3015100240" && areaName == "AreaForest") {
			CommonFunc.CreateHand(obj.transform, new Vector3(400f, 0f, 0f));
		}
		else if (CommonFunc.TutorialNo == "3015100250" && areaName == "AreaHome") {
			CommonFunc.CreateHand(obj.transform, new Vector3(328f, 0f, 0f));
		}
		else if (CommonFunc.TutorialNo == "3015100260" && areaName == "AreaTown") {
			CommonFunc.CreateHand(obj.transform, new Vector3(328f, 0f, 0f));
		}
		else if (CommonFunc.TutorialNo == "3015100270" && areaName == "AreaForest") {
			CommonFunc.CreateHand(obj.transform, new Vector3(328f, 0f, 0f));
		}
		else if (CommonFunc.TutorialNo == "3015100280" && areaName == "AreaTown") {
			CommonFunc.CreateHand(obj.transform, new Vector3(328f, 0f, 0f));
		}
	}
	
	/// <summary>
	/// Close
	/// </summary>
	public override void CloseWindow()
	{
		// Refused during loading or any tutorial.
		if (CommonFunc.isLoad == true) {
			return;
		}
		
		if (CommonFunc.TutorialNo != null) {
			return;
		}
		
		// isClose makes the base close run at most once.
		if (!isClose)
		{
			isClose = true;
			base.CloseWindow();
		}
	}
	

	/// <summary>
	/// 更新処理
	/// </summary>
	protected override void DoUpdate()
	{
	}
}
