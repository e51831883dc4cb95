/*
 * Shows one of three growth-step child layers of a plant and drives its idle and select
 * animations. Awake replaces any serialized step array with a new three-slot one, fills it with
 * the children named step01 to step03 under the first child, shows only the first step, and then
 * creates the AnimationControlNpc. Animations can be chosen by enum or by the strings "idle" and
 * "select".
 */
using UnityEngine;

public class PlantBase : MonoBehaviour
{
	[SerializeField]private GameObject[] _stepLayer;

	public enum AnimationTypePlants
	{
		None = 0,
		Idle,
		Select,
		Count
	}

	private Animation objectAnimation;
	public Animation Animation
	{
		get {
			return objectAnimation;
		}
	}

	private GameObject objectRoot;
	private AnimationControlNpc animationControl;
	
	private int STEP_COUNT = 3;
	private string STEP_LAYER_FORMAT = "step{0:00}";
	
	public int StepCount{
		get{
			// This is always 3 after Awake, because Initialize replaces the array.
			return _stepLayer.Length;
		}
	}
	
	public GameObject GetStepObject(int step)
	{
		return _stepLayer[step];
	}

	#region unity function
	private void Awake()
	{
		Initialize ();

		objectRoot = this.gameObject.transform.GetChild(0).gameObject;
		objectAnimation = objectRoot.GetComponent<Animation>();

		// 段階レイヤーの取得
		for(int i = 0; i < STEP_COUNT; ++i)
		{
			int index = i + 1;
			string name = string.Format(STEP_LAYER_FORMAT, index);
			Transform objectStep = objectRoot.transform.FindChild(name);
			if(objectStep == null)
			{
				Debug.LogError("cant find [ step0"+index+" ] !!!!");
				// The missing slot stays null.
				continue;
			}
			_stepLayer[i] = objectStep.gameObject;
		}
		
		// 最少レイヤのみを表示
		SetStep(0, true);
		animationControl = new AnimationControlNpc(this.objectRoot);
	}
	
	private void Update()
	{

	}
	#endregion

	#region public function
	public void SetStep(int s, bool startAtZero = true)
	{
		// With startAtZero false, s counts from 1, so SetStep(1, false) shows the same layer as
		// SetStep(0).
		int step = s + (startAtZero ? 0 : -1);
		SetActiveStep(step);
	}

	public void SetAnimation(AnimationTypePlants t)
	{
		// This guards calls made before Awake has created the controller.
		if (animationControl == null)
		{
			return ;
		}

		switch(t){
		case AnimationTypePlants.None:
			break;
		case AnimationTypePlants.Idle:
			animationControl.Idle();
			break;
		case AnimationTypePlants.Select:
			animationControl.Select();
			break;
		}
	}
	
	public void SetAnimation(string animationString)
	{
		string[] patternString = new string[(int)AnimationTypePlants.Count]{
			string.Empty,
			"idle",
			"select",
		};
		
		// Starts at 1, so the empty pattern for None is never matched; a string with no match
		// changes nothing.
		for(int i = 1; i < patternString.Length; ++i)
		{
			if(patternString[i] == animationString)
			{
				AnimationTypePlants pattern = (AnimationTypePlants)i;
				SetAnimation(pattern);
				break;
			}
		}
	}

	#endregion

	#region private function
	private void Initialize()
	{
		_stepLayer = new GameObject[STEP_COUNT];
	}
	
	private void SetActiveStep(int s)
	{
		for(int i = 0; i < STEP_COUNT; ++i)
		{
			// Exactly one layer is shown. An index outside 0 to 2 hides all three.
			_stepLayer[i].SetActive(s == i);
		}
	}
	#endregion
}
