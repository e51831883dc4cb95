/*
 * Scrolls a field of mist sprite copies across the ground. Start waits for loading and the ground,
 * stops on sunny weather when set to rain only, and takes horizontal limits from the inspector or
 * from the ground limits widened by 1176. It then makes _objectDensity copies for each 294 units
 * of |_limitLeft|. FixedUpdate moves the copies, fades them near both limits and wraps them
 * around.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class FogMoveManager : MonoBehaviour {

	[SerializeField]
	GameObject _mistObject;

	[SerializeField]
	bool _isRainyOnly;

	[SerializeField]
	bool _isDoNotMove;

	[SerializeField]
	float _speed = -1;

	[SerializeField]
	int _objectDensity = 3;

	[SerializeField]
	bool _isUseSelfLimit;

	[SerializeField]
	float _startPosX;
	[SerializeField]
	float _endPosX;

	float _limitLeft;
	float _limitRight;

	int _width;


	List<GameObject> _mists = new List<GameObject>();


	IEnumerator Start()
	{
		_width = _mistObject.GetComponent<UIWidget>().width;
		while(!GameMain.InitLoadFlg)
			yield return null;

		var ground = CommonFunc.GetSceneGroundManager();

		while (!ground.isCreated)
			yield return null;
		
		if(_isRainyOnly)
		{
			var _w = PlayerDataCenter.Weather;

			if(_w == CommonConst.Weather.SUNNY)
			{
				//天気が雨でない場合は起動処理やめ
				yield break;
			}
		}

		if (_isUseSelfLimit) 
		{
			_limitRight = _startPosX;
			_limitLeft = _endPosX;
		}
		else {
			_limitLeft = (ground.GetFieldGroundLimitPositionX (-1) - 1176);
			_limitRight = (ground.GetFieldGroundLimitPositionX (1) + 1176);
		}
 		
		// _limitLeft -2940 gives 10 columns, each 1176 further right.
		var leftdistance = (int)Mathf.Abs (_limitLeft / 294);

		for ( int i = 0 ; i < leftdistance; i++) 
		{
			for (int j = 0; j < _objectDensity; j++) {
				var Deflection_X = UnityEngine.Random.Range (-1176 + _width / 2, 680);
				var Deflection_Y = UnityEngine.Random.Range (-100.0f, 100.0f);

				GameObject obj = UnityEngine.GameObject.Instantiate (_mistObject);

				obj.transform.SetParent (transform);
				obj.transform.localScale = Vector3.one;
				obj.transform.localPosition = new Vector3 (_limitLeft + Deflection_X + 1176 * i, Deflection_Y, 0);

				_mists.Add (obj);
			}			
		}
		_mistObject.SetActive(false);

	}

	void FixedUpdate()
	{
		if(!_isDoNotMove)
		{
			_mists.ForEach (obj => 
				{
					// Alpha runs from 0 at _limitLeft to 1 at half a width past it; with width
					// 200, _limitLeft + 50 gives 0.5.
					if (obj.transform.localPosition.x >= _limitLeft - _width / 2) 
					{
						obj.transform.localPosition = new Vector3 (obj.transform.localPosition.x + _speed, obj.transform.localPosition.y, obj.transform.localPosition.z);
						if (obj.transform.localPosition.x <= _limitLeft + _width / 2) {
							var t = Mathf.InverseLerp (_limitLeft, _limitLeft + _width / 2, obj.transform.localPosition.x);
							var v = Mathf.Lerp (0, 1, t);
							obj.GetComponent<UISprite> ().color = new Color (1, 1, 1, v);
						} else if (obj.transform.localPosition.x <= _limitRight + _width / 2) {
							var t = Mathf.InverseLerp (_limitRight, _limitRight + _width / 2, obj.transform.localPosition.x);
							var v = Mathf.Lerp (1, 0, t);
							obj.GetComponent<UISprite> ().color = new Color (1, 1, 1, v);
						}
					} else {
						// Copies past the left edge restart at _limitRight plus half a width,
						// where alpha is 0, with a random vertical nudge of up to 30.
						obj.transform.localPosition = new Vector3 (_limitRight + _width / 2, obj.transform.localPosition.y + UnityEngine.Random.Range (-30.0f, 30.0f), obj.transform.localPosition.z);
					}
				}
			);
		}
	}
}
