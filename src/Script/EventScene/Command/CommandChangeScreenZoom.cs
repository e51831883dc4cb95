/*
 * Event command that zooms the main camera toward a point, holds, and zooms back. Update calls
 * Exec every frame to step a state machine: PRE_ZOOM reads the parameters and moves the camera a
 * fixed step per frame, KEEP waits keepTime seconds in a coroutine, POST_ZOOM returns to the start
 * position, and CommandEnd resets everything. All working fields are static, so they persist
 * between frames and are shared by every instance. param[5] of 0 holds the event manager in Wait
 * until the zoom ends.
 */
using UnityEngine;
using System.Collections;

public class CommandChangeScreenZoom : EventCommand
{
	//コマンド名
	public static readonly string Id = typeof(CommandChangeScreenZoom).Name.Replace(Tag, string.Empty);

	enum ZoomState
	{
		PRE_ZOOM,
		KEEP,
		POST_ZOOM
	}
	static ZoomState state = ZoomState.PRE_ZOOM;
	static float posX = 0;
	static float posY = 0;
	static float size = 0;
	static float zoomSpeed = 0;
	static float keepTime = 0;
	static int wait = 0;

	private GameObject mainCamera;
	static float pinchStartOrthographicSize;
	static float pinchTargetOrthographicSize;


	static float orthographicSize;
	static float orthoSizeMax = 3;
	static float orthoSizeMin = 0.1f;

	static float diffSize;
	static float addSize;

	static Vector3 pinch_start_position;
	static Vector3 pinch_target_position;


	static bool camera_update_flag = false;
	static bool keep_flag = false;
	
	static Vector3 dist;

	static float addX, addY;
	/// <summary>
	/// Size parameter limits: 90 maps to orthographic size (100-90)/100=0.1 and -200 to 3, matching
	/// the ortho limits. keepTime is capped at 60 seconds.
	/// </summary>
	const int SIZE_MAX = 90;
	const int SIZE_MIN = -200;
	const float KEEP_TIME_MAX = 60;
	static int dir;
	static float spentTime;
	

	public override void Update()
	{
		Exec();
	}
	
	public override void Exec()
	{
		mainCamera = GameObject.Find("MainCamera");
		// If the event has ended, the zoom is cut short and its state reset so the next use starts
		// fresh.
		if(!EventManager.IsEvent)
		{
			CommandEnd();
			return;
		}
		wait = int.Parse(param[5]);
		if(wait == 0)
		{
			eventManager.Status = EventManager.StatusType.Wait;
		}
		switch(state)
		{
		case ZoomState.PRE_ZOOM:
			CommonFunc.cameraLimitFlg = true;	
			//start
			ZoomExe(posX, posY, size);
			break;
		case ZoomState.KEEP :
			if(keep_flag == false)
			{
				StartCoroutine(KeepTime(keepTime));
			}
			break;
		case ZoomState.POST_ZOOM:
			// Returns to the position saved when the first leg began, converted back into the
			// parameter units Init divides by. A size of 0 gives a target orthographic size of 1.
			ZoomExe(pinch_start_position.x * CommonConst.CameraPixelToNGUIRatio, pinch_start_position.y * CommonConst.CameraPixelToNGUIRatio, 0);
			break;
		default:
			break;
		}
	}
	private void ZoomExe(float posX, float posY, float size)
	{
		// camera_update_flag is false at the start of each leg, so the parameters and per-frame
		// steps are computed once per leg.
		if(camera_update_flag == false)
		{
			if(state == ZoomState.PRE_ZOOM)
			{
				posX = float.Parse(param[0]);
				posY = float.Parse(param[1]);
				size = int.Parse(param[2]);
				zoomSpeed = float.Parse(param[3]);
				keepTime = float.Parse(param[4]);
			}
			Init(posX, posY, size);
			pinch_start_position = mainCamera.transform.position;
			Calculate(size);
			camera_update_flag = true;
		}
		UpdateCamera();
		CheckEnd();
	}
	private void Init(float posX, float posY, float size)
	{
		if(size >= SIZE_MAX)
			size = SIZE_MAX;

		if(size <= SIZE_MIN)
			size = SIZE_MIN;

		if(keepTime >= KEEP_TIME_MAX)
			keepTime = KEEP_TIME_MAX;
		spentTime = 0.0f;

		pinchStartOrthographicSize = mainCamera.GetComponent<Camera>().orthographicSize;
		pinch_target_position = new Vector3(posX/CommonConst.CameraPixelToNGUIRatio, posY/CommonConst.CameraPixelToNGUIRatio, 0);
	}
	private void Calculate(float size)
	{
		pinchTargetOrthographicSize = (100 - size) / 100;
		if(pinchTargetOrthographicSize >= orthoSizeMax)
			pinchTargetOrthographicSize = orthoSizeMax;
		if(pinchTargetOrthographicSize <= orthoSizeMin)
			pinchTargetOrthographicSize = orthoSizeMin;
		diffSize = pinchTargetOrthographicSize - pinchStartOrthographicSize;
		// Steps assume targetFrameRate frames per second: going from size 1 to 0.5 with zoomSpeed
		// 2 at 30 fps adds -0.5/2/30 ≈ -0.0083 per frame.
		addSize = diffSize/zoomSpeed/Application.targetFrameRate;


		// Sign of the size change: 1 zooms out, -1 zooms in, 0 means no change.
		dir =(diffSize != 0)? (int)(diffSize/Mathf.Abs(diffSize)) : 0;

		dist = pinch_target_position - pinch_start_position;
		addX = dist.x / zoomSpeed / Application.targetFrameRate;
		addY = dist.y / zoomSpeed / Application.targetFrameRate;
	}
	private void UpdateCamera()
	{
		orthographicSize = mainCamera.GetComponent<Camera>().orthographicSize + addSize;
		CommonFunc.GetMainCameraManager ().SetCameraOrthographicSize(orthographicSize);
		mainCamera.transform.AddPositionX(addX);
		mainCamera.transform.AddPositionY(addY);
		mainCamera.transform.SetPositionZ(0);
	}
	/// <summary>
	/// keep_flag stops Exec from starting a second wait on later frames while this one runs.
	/// </summary>
	private IEnumerator KeepTime(float time)
	{
		keep_flag = true;
		yield return new WaitForSeconds(time);
		state = ZoomState.POST_ZOOM;
	}


	/// <summary>
	/// A leg ends after zoomSpeed seconds. It ends earlier when the size passes the target or an
	/// ortho limit in its direction of travel, and the camera is then snapped to that value.
	/// </summary>
	private void CheckEnd()
	{
		spentTime += Time.deltaTime;
		if(spentTime >= zoomSpeed)
		{
			camera_update_flag = false;
		}
		else
		{
			if(orthographicSize != pinchTargetOrthographicSize)
			{
				switch(dir)
				{
				case 1:
					if(orthographicSize > orthoSizeMax)
					{
						mainCamera.GetComponent<Camera>().orthographicSize = orthoSizeMax;
						camera_update_flag = false;
					}
					if(orthographicSize > pinchTargetOrthographicSize)
					{
						mainCamera.GetComponent<Camera>().orthographicSize = pinchTargetOrthographicSize;
						camera_update_flag = false;
					}
					break;
				case -1:
					if(orthographicSize < orthoSizeMin)
					{
						mainCamera.GetComponent<Camera>().orthographicSize = orthoSizeMin;
						camera_update_flag = false;
					}
					if(orthographicSize < pinchTargetOrthographicSize)
					{
						mainCamera.GetComponent<Camera>().orthographicSize = pinchTargetOrthographicSize;
						camera_update_flag = false;
					}
					break;
				default:
					camera_update_flag = false;
					break;
				}
			}
			else
			{
				camera_update_flag = false;
			}
		}	

		// Finishing PRE_ZOOM moves to KEEP; finishing POST_ZOOM ends the command.
		if(camera_update_flag == false)
		{
			switch(state)
			{
			case ZoomState.PRE_ZOOM:
				state = ZoomState.KEEP;
				camera_update_flag = false;
				break;
			case ZoomState.POST_ZOOM:
				CommandEnd();
				break;
			}
		}
	}

	/// <summary>
	/// Resets every static so the next zoom starts at PRE_ZOOM. Init also records the current
	/// camera size as the start size.
	/// </summary>
	private void CommandEnd()
	{
		posX = 0;
		posY = 0;
		size = 0;
		zoomSpeed = 0;
		keepTime = 0;
		wait = 0;
		spentTime = 0;

		Init(posX, posY, size);
		state = ZoomState.PRE_ZOOM;
		camera_update_flag = false;
		keep_flag = false;
		CommonFunc.cameraLimitFlg = false;
		eventManager.Status = EventManager.StatusType.Command;
		Finish();
	}
}
