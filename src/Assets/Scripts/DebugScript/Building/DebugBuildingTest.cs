/*
 * Debug viewer that treats each child of this object as one building and shows one building at a
 * time. It builds a menu button for each building and for each animation clip of the first
 * building. Start must run its steps in order: it gathers the children, activates them all so
 * component lookups can find them, and builds the menus from cloned template buttons. It then
 * hides everything except the selected building, which sits at the origin. SetObject and
 * SetAnimation are button callbacks that match the clicked label's name or text.
 */
using UnityEngine;
using System.Collections.Generic;

public class DebugBuildingTest : MonoBehaviour
{
	private GameObject[] _objectList;
	[SerializeField]
	private GameObject _object;
	[SerializeField]
	private GameObject _objectLayer;
	private Vector3 animationMenuButtonPosition;
	[SerializeField]
	private GameObject _animationButtonLayer;
	[SerializeField]
	private GameObject _objectButtonLayer;
	[SerializeField]
	private GameObject _stepButtonLayer;

	[SerializeField]
	private GameObject _animationButtonReference;
	[SerializeField]
	private GameObject _objectButtonReference;
	[SerializeField]
	private GameObject _stepButtonReference;

	/// <summary>
	/// Local position where unselected buildings are parked out of view.
	/// </summary>
	private Vector3 HIDE_POS = new Vector3(0.0f, -500.0f, 0.0f);
	private Vector3 animationMenuButtonPositionStride = new Vector3(0.0f, -120.0f, 0.0f);

	void Start()
	{
		this.LoadObject();
		// With no children there is nothing to show, so Start stops before it touches the
		// templates or _object.
		if (_objectList.Length == 0)
		{
			return;
		}
		// GetComponentInChildren skips inactive objects by default, so the building must be active
		// for LoadAnimationButton to find its AnimationControlBuilding.
		this.AllObjectActive(true);
		this.LoadObjectButton();
		this.LoadAnimationButton(_object);
		this.LoadStepButton(_object);
		_animationButtonReference.SetActive(false);
		_objectButtonReference.SetActive(false);
		_stepButtonReference.SetActive(false);
		this.ResetAllObjectPosition();
		this.AllObjectActive(false);
		_object.SetActive(true);
	}

	// 建物の読み込み
	private void LoadObject()
	{
		List<GameObject> objectList = new List<GameObject>();
		for(int i=0; i<gameObject.transform.childCount; i++){
			objectList.Add(gameObject.transform.GetChild(i).gameObject);
		}
		_objectList = objectList.ToArray()	;
		if (_objectList.Length > 0){
			// The first child replaces any _object set in the Inspector.
			_object = _objectList[0];
		}
	}

	// 建物の表示非表示
	private void AllObjectActive(bool set){
		foreach(GameObject _co in _objectList){
			_co.SetActive(set);
		}
	}
	
	// 各建物の位置を更新
	private void ResetAllObjectPosition(){
		foreach (GameObject _co in _objectList){
			_co.transform.localPosition = HIDE_POS;
		}
		_object.transform.localPosition = Vector3.zero;
	}
	
	
	// アニメーション切り替えメニューを生成
	private void LoadAnimationButton(GameObject _c){
		AnimationControlBuilding _ac = _c.GetComponentInChildren<AnimationControlBuilding>();
		if(_ac == null){
			return ;
		}
		string[] abc = _ac.GetClipList();
		Vector3 newMenuPosition = Vector3.zero;
		foreach(var _s in abc){
			string aniName = _s ;
			GameObject _go =(GameObject)Instantiate(_animationButtonReference);
			_go.transform.parent = _animationButtonLayer.transform;
			_go.transform.localPosition = newMenuPosition;
			_go.transform.localScale = Vector3.one;
			_go.SetActive(true);
			UILabel _la = _go.transform.GetChild(0).gameObject.GetComponent<UILabel>();
			_la.text = aniName;
			_la.name = aniName;
			// Each button sits 120 units below the previous one, so the third clip's button lands
			// at y = -240.
			newMenuPosition+=animationMenuButtonPositionStride;
		}
	}

	// 3Dモデル切り替えメニューを生成
	private void LoadStepButton(GameObject _c){
	}

	// 建物切り替えメニューを生成
	private void LoadObjectButton(){
		Vector3 newMenuPosition = Vector3.zero;
		foreach(GameObject _c in _objectList){
			string aniName = _c.name ;
			GameObject _go =(GameObject)Instantiate(_objectButtonReference);
			_go.transform.parent = _objectButtonLayer.transform;
			_go.transform.localPosition = newMenuPosition;
			_go.transform.localScale = Vector3.one;
			_go.SetActive(true);
			UILabel _la = _go.transform.GetChild(0).gameObject.GetComponent<UILabel>();
			_la.text = aniName;
			// Renaming the label object to the building name is what lets SetObject match the
			// clicked label against _objectList.
			_la.name = aniName;
			newMenuPosition+=animationMenuButtonPositionStride;
		}
	}

	
	void Update()
	{
	
	}

	// 立ってるキャラを切り替える
	public void SetObject (GameObject label){
		if (this._object != null) {
			this._object.SetActive (false);
		}
		foreach (GameObject _co in this._objectList) {
			// If no child matches, _object stays the previously selected building, which is now
			// inactive. If several children match, the last one becomes _object.
			if (_co.name == label.name) {
				this._object = _co;
				this._object.SetActive (true);
			}
		}
		this.ResetAllObjectPosition ();
	}
	
	
	// キャラのアニメーションを切り替える
	public void SetAnimation (GameObject label){
		UILabel _la = label.GetComponent<UILabel>();
		Debug.Log("set animation "+_la.text);
		AnimationControlBuilding _npc = this._object.GetComponentInChildren<AnimationControlBuilding>();
		_npc.Play(_la.text);
	}

	public void SetStep (GameObject label){
	}

}
