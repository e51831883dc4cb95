/*
 * Debug viewer that creates one text button and one hidden model for each decl prefab found in the
 * Decoration resources folder. It then shows the model whose name matches a clicked button.
 */
using UnityEngine;
using System.Collections.Generic;
using System.IO;

public class DebugDecoration : MonoBehaviour {

	// デコレーションの3Dモデルを配置する場所
	[SerializeField]
	private GameObject root;
	// テキストを並べて配置する場所
	[SerializeField]
	private GameObject grid;
	// テキストのクローン用
	[SerializeField]
	private GameObject calam;

	// 一個手前の3Dモデル
	private GameObject oldObj;
	// 作ったデコレーションのリスト
	private List<GameObject> declObjects = new List<GameObject>();

	// Use this for initialization
	void Start () {
		string _path = Application.dataPath + "/Resources/Prefabs/Decoration";
		string[] _files = Directory.GetFiles(_path);
		int count = 0;
		foreach(string _s in _files){
			// Unity writes a .meta file beside each asset, so those files are skipped. The button
			// and the model both get the file name without its extension, which ClickButton later
			// matches.
			if(!_s.Contains(".meta") && _s.Contains("decl")){
				// ボタン用テキストの設定
				GameObject _t = (GameObject)Instantiate(calam);
				_t.transform.SetParent(grid.transform);
				_t.transform.localScale = Vector3.one;
				string _name = Path.GetFileNameWithoutExtension(_s);
				_t.name = _name;
				_t.GetComponentInChildren<UILabel>().text = _name;

				// この3Dモデルがあるか知らない(存在するならちゃんと設定してないと落ちるかと思います)
				GameObject _ins = Instantiate(Resources.Load("Prefabs/Decoration/" + _name)) as GameObject;
				_ins.transform.SetParent(root.transform);
				_ins.transform.localScale = Vector3.one;
				// Models wait at y = -2000 until they are selected.
				_ins.transform.localPosition = new Vector3(0.0f, -2000.0f, 0.0f);
				_ins.name = _name;
				count++;
				declObjects.Add(_ins);
			}
		}
		grid.GetComponent<UIGrid>().Reposition();
		calam.SetActive(false);
	}

	// Update is called once per frame
	void Update () {
	}

	// ボタンが押されたときの処理
	public void ClickButton()
	{
		UIButton _button = UIButton.current;
		foreach(GameObject _g in declObjects)
		{
			if(_g.name == _button.name)
			{
				// Clicking the button of the model already shown does nothing. Otherwise the new
				// model moves to the origin and the previous one moves back to y = -2000.
				if(_g != oldObj)
				{
					// 新しいデコレーションを表示してあげて、
					_g.transform.localPosition = new Vector3(0.0f,0.0f,0.0f);
					// 一個前の表示を消します
					if(oldObj!=null)
						oldObj.transform.localPosition = new Vector3(0.0f,-2000.0f,0.0f);
					
					// います前のデコレーションを新しいものに更新
					oldObj = _g;
					break;
				}
			}
		}
	}
}
