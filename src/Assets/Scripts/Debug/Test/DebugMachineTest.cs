/*
 * Loads each prefab file matching mach*.prefab, instantiates it under this object, and lets a
 * tester switch between the instances and play their clips through generated buttons. Start runs
 * LoadObject and, while all instances are active, builds one button per instance and one per clip
 * of the first instance's AnimationControlBuilding. It then hides the template buttons and leaves
 * only _object active, at the origin. SetObject swaps _object by button name, and SetAnimation
 * plays a clip on whichever object is current.
 */
using UnityEngine;
using System.Collections.Generic;
/// <summary>
/// Debug machine test.
/// </summary>
public class DebugMachineTest : MonoBehaviour {

	private Vector3		HIDE_POS					= new Vector3(0f,-500f,0f);
	private Vector3		animationMenuButtonPositionStride		= new Vector3(0f,-120f,0f);

	private GameObject[]		_objectList;

	[SerializeField]
	private	GameObject 	_object;
	[SerializeField]
	private	GameObject 	_objectLayer;

	private Vector3		animationMenuButtonPosition;
	[SerializeField]
	private	GameObject	_animationButtonLayer;
	[SerializeField]
	private	GameObject	_objectButtonLayer;
	[SerializeField]
	private	GameObject	_stepButtonLayer;
	[SerializeField]
	private GameObject	_animationButtonReference;
	[SerializeField]
	private GameObject	_objectButtonReference;
	[SerializeField]
	private GameObject	_stepButtonReference;

	// Use this for initialization
	void Start () {
		LoadObject();

		if(_objectList.Length == 0)
		{
			return;
		}
		// GetComponentInChildren skips inactive objects by default, so the instances are activated
		// before the clip buttons are built and deactivated again afterwards.
		AllObjectActive(true);


		LoadObjectButton();
		// Clip buttons are built once, for the first loaded object; SetObject does not rebuild
		// them.
		LoadAnimationButton(_object);
		LoadStepButton(_object);
		_animationButtonReference.SetActive(false);
		_objectButtonReference.SetActive(false);
		_stepButtonReference.SetActive(false);

		ResetAllObjectPosition();
		AllObjectActive(false);
		_object.SetActive(true);
	}

	/// <summary>
	/// プレハブの読み込み
	/// </summary>
	void LoadObject()
	{
		// Files are listed under Application.dataPath, so the prefabs must exist as files in the
		// project folder; the load path relative to Resources is rebuilt from each file name.
		string folderPath	= "Resources/Prefabs/Building";
		string path			= Application.dataPath + "/" + folderPath;
		string[] files		= System.IO.Directory.GetFiles(path, @"mach*.prefab");
		List<GameObject>	list	= new List<GameObject>();

		foreach(string _file in files)
		{
			Debug.Log(_file);
			GameObject obj 	= (GameObject)GameObject.Instantiate(ResourceManager.Load("Prefabs/Building/" + System.IO.Path.GetFileNameWithoutExtension(_file)));
			obj.transform.SetParent(gameObject.transform);
			obj.transform.localScale	= Vector3.one;
			obj.transform.localPosition= Vector3.zero;
			
			// Stripping the clone suffix makes each instance name equal its file name, which the
			// object buttons show and SetObject matches against.
			obj.name	= obj.name.Replace("(Clone)", string.Empty);
			list.Add(obj);
		}

		_objectList		= list.ToArray();

		// With no files, _object keeps its serialized value and Start returns before any button is
		// built.
		if(_objectList.Length > 0)
		{
			_object		= _objectList[0];
		}
	}

	/// <summary>
	/// すべてのオブジェクトのアクティブ状態を設定する
	/// </summary>
	/// <param name="set">If set to <c>true</c> set.</param>
	void AllObjectActive(bool set)
	{
		foreach(GameObject go in _objectList)
		{
			go.SetActive(set);
		}
	}

	void ResetAllObjectPosition()
	{
		foreach(GameObject go in _objectList){
			go.transform.localPosition	= HIDE_POS;
		}
		_object.transform.localPosition	= Vector3.zero;
	}

	void LoadAnimationButton(GameObject _c)
	{
		// Returns without building any buttons when the object has no AnimationControlBuilding.
		AnimationControlBuilding anim = _c.GetComponentInChildren<AnimationControlBuilding> ();
		if(anim == null)
		{
			return;
		}

		Debug.Log ("LoadAnimationButton " + anim.name);

		string[] _list = anim.GetClipList ();

		Vector3	pos	= Vector3.zero;

		foreach(string name in _list)
		{
			Debug.Log ("name "+ name);
			//レイアウトにボタンを生成する
			GameObject	inst			= Instantiate(_animationButtonReference);
			inst.transform.parent		= _animationButtonLayer.transform;
			inst.transform.localPosition= pos;
			inst.transform.localScale	= Vector3.one;
			inst.SetActive(true);
			
			//ラベルにアニメーション名を入れる
			UILabel lbl					= inst.transform.GetChild(0).gameObject.GetComponent<UILabel>();
			lbl.text					= name;
			lbl.name					= name;
			
			pos							= pos + animationMenuButtonPositionStride;
		}
	}

	void LoadStepButton(GameObject _c)
	{
	}

	void LoadObjectButton()
	{
		Vector3	pos	= Vector3.zero;
		
		foreach(GameObject _object in _objectList)
		{
			string name	= _object.name;
			//レイアウトにボタンを生成する
			GameObject	inst			= Instantiate(_objectButtonReference);
			inst.transform.parent		= _objectButtonLayer.transform;
			inst.transform.localPosition= pos;
			inst.transform.localScale	= Vector3.one;
			inst.SetActive(true);
			
			//ラベルにオブジェクト名を入れる
			UILabel lbl					= inst.transform.GetChild(0).gameObject.GetComponent<UILabel>();
			lbl.text					= name;
			lbl.name					= name;
			
			pos							= pos + animationMenuButtonPositionStride;
		}
	}
	/// <summary>
	/// ボタンイベント
	/// </summary>
	/// <param name="label">Label.</param>
	public void SetObject(GameObject label)
	{
		if(_object != null)
		{
			_object.SetActive(false);
		}

		foreach(GameObject go in _objectList)
		{
			// Names are compared exactly. If several instances share a name, each match is
			// activated and the last one becomes _object; if none matches, the previous object
			// stays current but inactive.
			if(go.name == label.name)
			{
				_object = go;
				_object.SetActive(true);
			}
		}

		ResetAllObjectPosition();
	}

	public void SetAnimation(GameObject label)
	{
		// The clip name is read from the UILabel on the received object, which is the text
		// LoadAnimationButton wrote.
		UILabel lbl = label.GetComponent<UILabel> ();
		Debug.Log ("set animation " + lbl.text);
		AnimationControlBuilding anim = _object.GetComponentInChildren<AnimationControlBuilding> ();
		anim.Play (lbl.text);
	}

	public void SetStep(GameObject label)
	{

	}

	// Update is called once per frame
	void Update () {
	
	}
}
