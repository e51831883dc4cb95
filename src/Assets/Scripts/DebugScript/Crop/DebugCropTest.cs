/*
 * Debug scene that lays out every vgtb crop prefab in a grid, each on its own field base, with the
 * crop scripts disabled. Growth-stage buttons then switch which stage model every crop shows.
 */
using UnityEngine;
using System.Collections.Generic;
using System.IO;

public class DebugCropTest : MonoBehaviour {

	//---------------------------------------------
	// リソースロード用
	//---------------------------------------------
	const float _offsetX                   = -1000.0f;
	const float _offsetY                   = 500.0f;

	// 作物プレハブのリスト
	private Dictionary<string, GameObject> _cropObjects;

	// 作物のアイテムの種類数
	private int _itemNum;
	// 表示する作物の成長段階
	// [0]初期、[1]成長段階１、[2]成長段階２、[3]成長段階３（収穫可能）
	private int _growState;

	void Start () 
	{

		GameObject land = ResourceManager.Load("Prefabs/Crop/hatake")
			as GameObject;

		int horizonCount = 0;
		int verticalCount = 0;
		
		// シート情報が何なのかは考えずに、とりあえずファイル名で。はじめはvgtbを対象に。
		string[] files = Directory.GetFiles(Application.dataPath + "/Resources/Prefabs/Crop", "vgtb*.prefab");
		_itemNum = files.Length;

		_cropObjects = new Dictionary<string, GameObject>();

		for(int i = 0; i < _itemNum; i++)
		{
			// 拡張子を取った名前にする。
			string sheetName = Path.GetFileNameWithoutExtension(files[i]);

			// リソースをロードしたオブジェクトをインスタンス化
			GameObject _go  = ResourceManager.Load("Prefabs/Crop/" + sheetName) as GameObject;
			GameObject _cropGo  = Instantiate(_go) as GameObject;
			GameObject _landGo  = Instantiate(land) as GameObject;

			
			// 位置と名前をセット
			_cropGo.transform.SetParent(GameObject.Find("CropObject").transform);
			_cropGo.transform.localScale = Vector3.one;
			// The grid has five columns 400 units apart, with rows 400 units apart going down, and
			// each crop sits 50 units further in z. For example, the sixth crop (i = 5) lands at
			// (-1000, 100, 250).
			_cropGo.transform.localPosition = new Vector3(horizonCount * 400.0f + _offsetX, verticalCount * -400.0f + _offsetY, 0.0f + (i * 50.0f));

			// スクリプトは動作しないようにしておく。
			_cropGo.GetComponent<CropManager>().enabled = false;

			// 台を生成
			_landGo.transform.SetParent(_cropGo.transform);
			_landGo.transform.localScale = Vector3.one;
			_landGo.transform.localPosition = new Vector3(0.0f, 36.0f, 0.0f);

			if (horizonCount < 4)
			{
				horizonCount++;
			}
			else
			{
				horizonCount = 0;
				verticalCount++;
			}

			// The crop's first child is stored; its first four children are the stage models that
			// OnChengeGrow switches.
			_cropObjects.Add(sheetName, _cropGo.transform.GetChild(0).gameObject);
		}
	}
	
	//-----------------------------------------------
	// UIButtonボタンコールバック
	//-----------------------------------------------
	public void OnChengeGrow()
	{
		// ボタン名から数字を抜き出して数に変更し成長段階へセット
		_growState = int.Parse((UIButton.current.name).Replace("button", ""));

		// A button named button2 gives stage 2, which shows the child named step02 and hides the
		// other three of the first four children.
		foreach(GameObject obj in _cropObjects.Values)
		{

			for (int step = 0; step < 4; step++)
			{
				var child = obj.transform.GetChild(step);
				if (child.name == ("step0" + _growState.ToString()))
				{
					child.gameObject.SetActive(true);
				}
				else
				{
					child.gameObject.SetActive(false);
				}
			}

			// Stage 3 also sends CallPlayMinoriAnimation up the hierarchy, with no receiver
			// required. Stage 4 instead calls the harvest debug method on the CropManager of the
			// instantiated crop.
			if (_growState == 3)
			{
				obj.SendMessageUpwards("CallPlayMinoriAnimation", SendMessageOptions.DontRequireReceiver);
			}
			else if (_growState == 4)
			{
				CropManager cp = obj.transform.parent.GetComponent<CropManager>();
				cp.DebugPlaySyuukaku();
			}
		}
	}
}
