/*
 * Forwards reset, cut and idle commands to the AnimationControlObstacle found in its children at
 * Awake, and resets to idle at Start. Select plays the ButtonScale select animation when the
 * object has one. ResetForDebugScene resets without returning to idle.
 */
using UnityEngine;

public class ObstacleBase : MonoBehaviour
{
	private AnimationControlObstacle animationControl;

	private void Awake()
	{
		animationControl = this.gameObject.GetComponentInChildren<AnimationControlObstacle>();
	}

	private void Start()
	{
		Reset();
	}

	private void Update()
	{

	}

	public void Reset()
	{
		animationControl.Reset();
		animationControl.Idle();
	}

	public void Cut()
	{
		animationControl.Cut();
	}

	public void Idle()
	{
		animationControl.Idle();
	}

	public void Select()
	{
		var bs = gameObject.GetComponent<ButtonScale>();

		if (bs != null)
		{
			bs.CallSelectAnimation();
		}
	}

	public void ResetForDebugScene()
	{
		animationControl.Reset();
	}
}
