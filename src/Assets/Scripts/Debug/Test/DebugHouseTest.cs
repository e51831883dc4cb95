/*
 * Lets a tester browse house objects placed as children of an object layer, named by house and
 * step such as house_01_02, and play their select animation. Start gathers the children into
 * _objectList and parks them at HIDE_POS, then builds one button per house number and three step
 * buttons. The button events store a house label and a step label, and GetObjectFromList joins the
 * two to find the object to show. _object holds the shown object, and ResetAllObjectPosition moves
 * only that object to the origin.
 */
using UnityEngine;
using System.Collections.Generic;

public class DebugHouseTest : MonoBehaviour 
{
	/// <summary>
	/// Objects are hidden by moving them far below the scene, not only by deactivating them.
	/// </summary>
	private Vector3		HIDE_POS					= new Vector3(0f,-5000f,0f);
	private Vector3		animationMenuButtonPositionStride		= new Vector3(0f,-120f,0f);
	private Vector3		animationObjMenuButtonPositionStride	= new Vector3(0f,-105f,0f);
	private List<GameObject>	_objectList;

	[SerializeField]
	private	GameObject 	_objectLayer;

	private GameObject	_object;
	private Vector3		animationMenuButtonPosition;
	/// <summary>
	/// This default house and step pair resolves to the child named house_01_01 through
	/// GetObjectFromList.
	/// </summary>
	private string		selectedHouseLabel			= "house_01";
	private string		selectedStepLabel			= "1";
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
	void Start () 
	{
		_objectList			= new List<GameObject>();

		int iMax 	= _objectLayer.transform.childCount;
		for(int i=0 ; i<iMax ; i++)
		{
			GameObject	obj	= _objectLayer.transform.GetChild(i).gameObject;

			// Children start active and are hidden only by position; SetObject and SetStep later
			// deactivate the previously shown object.
			obj.SetActive(true);

			obj.transform.localPosition	= HIDE_POS;

			_objectList.Add(obj);
		}

		// Throws if the layer has no children, because index 0 is read without a check.
		_object		= _objectList[0];

		LoadObjectButton();
		LoadStepButton();
		LoadAnimationButton(_object);
	}

	/// <summary>
	/// リストからGameObjectを取得する
	/// </summary>
	/// <returns>The object from list.</returns>
	/// <param name="kind">Kind.</param>
	/// <param name="s">S.</param>
	GameObject GetObjectFromList(string kind, string s)
	{
		// The 00 format has no effect on a string argument, so kind passes through unchanged while
		// the step is padded: house_01 and "2" give house_01_02. int.Parse throws on a non-numeric
		// step, and Find returns null when no child matches.
		string name = string.Format("{0:00}_{1:00}", kind, int.Parse(s));
		return _objectList.Find(o => o.name == name);
	}

	void LoadStepButton()
	{
		Vector3	pos	= Vector3.zero;

		for(int i=1 ; i<=3 ; i++){
			//レイアウトにボタンを生成する
			GameObject	inst			= Instantiate(_stepButtonReference);
			inst.transform.parent		= _stepButtonLayer.transform;
			inst.transform.localPosition= pos;
			inst.transform.localScale	= Vector3.one;
			inst.SetActive(true);

			//ラベルにステップ番号を入れる
			UILabel lbl					= inst.transform.GetChild(0).gameObject.GetComponent<UILabel>();
			lbl.text					= i.ToString();
			// SetStep reads label.name, so the step number is stored in the name as well as the
			// text.
			lbl.name					= i.ToString();

			pos							= pos + animationMenuButtonPositionStride;
		}
		_stepButtonReference.SetActive(false);
	}


	void LoadObjectButton()
	{
		Vector3	pos	= Vector3.zero;

		int	iMax	= _objectList.Count;
		Debug.Log(_objectList.Count);
		string name= string.Empty;
		for(int i=0 ; i<iMax ; i++){

			// Only a repeat of the previous button's house number is skipped, so each house's
			// steps must sit together among the children: house_01_01, house_01_02, house_02_01
			// give two buttons.
			if(_objectList[i].name.Split('_')[1] == name){
				continue;
			}

			//レイアウトにボタンを生成する
			GameObject	inst			= Instantiate(_objectButtonReference);
			inst.transform.parent		= _objectButtonLayer.transform;
			inst.transform.localPosition= pos;
			inst.transform.localScale	= Vector3.one;
			inst.SetActive(true);

			//ラベルにオブジェクト名を入れる
			UILabel lbl					= inst.transform.GetChild(0).gameObject.GetComponent<UILabel>();
			name						= _objectList[i].name.Split('_')[1];
			// The padding format does nothing to a string, so the label copies the name part as
			// is. The name becomes the house label that SetObject passes to GetObjectFromList.
			lbl.text					= string.Format ("house_{0:00}", _objectList[i].name.Split('_')[1]);
			lbl.name					= string.Format ("house_{0:00}", _objectList[i].name.Split('_')[1]);

			pos							= pos + animationObjMenuButtonPositionStride;
		}
		_objectButtonReference.SetActive(false);
	}

	void LoadAnimationButton(GameObject _c)
	{
		{
			// The argument is ignored; the single reference button is relabelled select, which is
			// the clip SetAnimation plays.
			_animationButtonReference.name	= "select" ;
			UILabel		lbl					= _animationButtonReference.transform.GetChild(0).GetComponent<UILabel>();
			lbl.text						= "select";
		}
	}

	void ResetAllObjectPosition()
	{
		foreach(GameObject go in _objectList){
			go.transform.localPosition	= HIDE_POS;
		}
		// This must run after _object is reassigned, otherwise the previous object would be
		// brought to the origin.
		_object.transform.localPosition	= Vector3.zero;
	}

	/*** Button Events ***/
	public void SetObject(GameObject label)
	{
		if(_object != null)
		{
			_object.SetActive(false);
		}

		selectedHouseLabel	= label.name;

		// Uses the step chosen last, so switching house keeps the current step.
		_object = GetObjectFromList(selectedHouseLabel, selectedStepLabel);
		_object.SetActive(true);

		ResetAllObjectPosition();

		LoadAnimationButton(_object);
	}

	public void SetAnimation(GameObject label)
	{
		Animation anim	= _object.GetComponent<Animation>();
		if(anim == null)
		{
			anim		= _object.GetComponentInChildren<Animation>();
		}

		// PlayNow starts select at once, and idle is queued after it only when that clip exists.
		anim.PlayQueued(@"select", QueueMode.PlayNow);

		if(anim.GetClip(@"idle") != null)
		{
			anim.PlayQueued(@"idle");
		}

	}

	public void SetStep(GameObject label)
	{
		if(_object != null)
		{
			_object.SetActive(false);
		}

		// The step is stored even when no matching object is found, so a later SetObject still
		// uses it, and with _object null it skips the deactivation.
		selectedStepLabel	= label.name;
		
		_object = GetObjectFromList(selectedHouseLabel, selectedStepLabel);
		
		if(_object != null)
		{
			_object.SetActive(true);
			
			ResetAllObjectPosition();
			
			LoadAnimationButton(_object);
		}
		else
		{
			Debug.LogError ("対象のPrefabが見つかりません " + selectedStepLabel);
		}
	}

	// Update is called once per frame
	void Update () {
	
	}
}
