/*
 * Pans the main camera horizontally over the mystery map, either by dragging directly or with
 * inertia after a swipe is released. At Start, the pan limits positionMin and positionMax are
 * computed from the screen aspect and optionally tightened by the master-map entry keyed "-1".
 * Every direct move is clamped to those limits in LateUpdate, and during a drag after each step.
 * EasyTouch swipe events fill cameraSwipeQueue with velocity samples, which Update averages on
 * button release to launch SwipeCameraInertia. _cancelSwipe is shared between the drag and inertia
 * coroutines so that a network message window can stop a running glide.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class MysteryMapCameraController : MonoBehaviour
{
    GameObject mainCamera;
    private bool dragFlg = false;
    public GameObject uiCamera;

    private float positionMin;
    private float positionMax;
    private float aspect;
    private float compensate;
    private MainCameraManager mainCameraManager;

	public bool isDragFlf
	{
		get
		{
			return dragFlg;
		}
	}
	
    public void Start()
    {
        mainCamera = GameObject.Find("MainCamera");
        dragFlg = false;

        // For a 1920x1080 screen: 1920*1536/1080 ≈ 2730.67, minus 2048 gives 682.67. Multiplied by
        // compensate that is ≈0.444, so the range is 0.444 to 28.886. A 2048x1536 screen gives 0,
        // which leaves the full 0 to 29.33 range.
        aspect = (float)(Screen.width * 1536) / Screen.height;
        aspect -= 2048.0f;
        compensate = 0.0006510415f;
        positionMin = aspect * compensate;
        positionMax = 29.33f - aspect * compensate;
        Dictionary<string, MasterMMap> dicMMM = MasterDataCenter.getMasterMMap;
        MasterMMap elm = new MasterMMap();
        if (dicMMM.TryGetValue("-1", out elm))
        {
            // With PosX "3072" and the 1080p values above, (3072-1024)*compensate*2 ≈ 2.667, and
            // minus 0.444 gives ≈2.22. This replaces positionMax only when it is smaller.
            float tx = (int.Parse(elm.PosX) - 1024) * compensate * 2;
            tx = tx - positionMin;
            if (tx < positionMax)
            {
                positionMax = tx;
            }
        }
        Debug.Log("aspect:" + aspect);
        Debug.Log("screen w:" + Screen.width);
        Debug.Log("screen h:" + Screen.height);

        mainCameraManager = mainCamera.GetComponent<MainCameraManager>();
        cameraSwipeQueue = new Queue<Vector2>(10);
    }
	
    public void Update()
    {
        // All input is ignored while the meter animation runs.
        if (CommonFunc.mysteryMeterMoveFlg)
        {
            return;
        }
        if (Input.GetMouseButtonDown(0))//タップで開始
        {
            if (dragFlg == false)
            {
                StartCoroutine("DragEvent");	// ドラッグ開始
                return;
            }
        }
        else if (Input.GetMouseButtonUp(0))
        {
            Vector2 vec = Vector2.zero;
            // The count is captured first because each Dequeue shrinks Count. The loop empties the
            // queue.
            int count = cameraSwipeQueue.Count;
            if (count > 0)
            {
                for (int i = 0; i < count; i++)
                {
                    vec += cameraSwipeQueue.Dequeue();
                }
                // Samples of (100,0) and (300,0) average to 200, so the glide starts at 6.4 per
                // frame and shrinks by 0.86 each frame.
                StartCoroutine(SwipeCameraInertia(vec / count * 0.032f, 0.86f));
            }
            return;
        }
        else
        {
            dragFlg = false;
        }
    }

    IEnumerator DragEvent()
    {
        Vector2 prevPosition = (Vector2)mainCamera.GetComponent<Camera>().ScreenToWorldPoint(Input.mousePosition);
        Vector2 curPosition = (Vector2)mainCamera.GetComponent<Camera>().ScreenToWorldPoint(Input.mousePosition);
        Vector3 prevMousePosition = Input.mousePosition;
        Vector3 curMousePosition = Input.mousePosition;
        while (Input.GetMouseButton(0))
        {
            if (dragFlg == true)
            {
                break;
            }

            // A network message window ends the drag and flags any running inertia to stop after
            // its next frame.
            if (CommonFunc.UIWindow != null && CommonFunc.UIWindow.name == "NetworkMessageWindow(Clone)")
            {
                _cancelSwipe = true;
                yield break;
            }

            // While moveObject is set, the drag forwards the movement to it each frame and leaves
            // the camera still.
            if (CommonFunc.moveObject != null)
            {
                CommonFunc.moveObject.SendMessage("OnLogTapMove", SendMessageOptions.DontRequireReceiver);
                yield return null;
                continue;
            }

            // A second touch ends the drag.
            if (Input.touchCount > 1)
            {
                yield break;
            }

            curMousePosition = Input.mousePosition;
            if (prevMousePosition != curMousePosition)
            {
                // Both points are converted with the camera's current position, so their
                // difference reflects only finger movement. Only x is used, and the camera moves
                // opposite to it so the map follows the finger.
                curPosition = (Vector2)mainCamera.GetComponent<Camera>().ScreenToWorldPoint(curMousePosition);
                prevPosition = (Vector2)mainCamera.GetComponent<Camera>().ScreenToWorldPoint(prevMousePosition);
                Vector2 posDiff = curPosition - prevPosition;
                Vector3 posDiff3 = new Vector3(posDiff.x, 0, 0);
                mainCamera.transform.position += -posDiff3;
            }
            prevMousePosition = curMousePosition;
            LimitCheckAndFix();
            yield return null;
        }
    }

    public void LateUpdate()
    {
        // Clamps every frame, which also catches moves made through mainCameraManager by the
        // inertia coroutine.
        LimitCheckAndFix();
    }
    
    public void LimitCheckAndFix()
    {
        if (mainCamera.transform.position.x < positionMin)
        {
            mainCamera.transform.SetPositionX(positionMin);
        }
        else if (mainCamera.transform.position.x > positionMax)
        {
            mainCamera.transform.SetPositionX(positionMax);
        }
    }

    void OnEnable()
    {
        EasyTouch.On_SwipeStart += On_SwipeStart;
        EasyTouch.On_Swipe += On_Swipe;
        EasyTouch.On_SwipeEnd += On_SwipeEnd;
    }

    void OnDisable()
    {
        // Removing handlers that are not subscribed has no effect, so calling this from both
        // OnDisable and OnDestroy is harmless.
        UnsubscribeEvent();
    }

    void OnDestroy()
    {
        UnsubscribeEvent();
    }

    void UnsubscribeEvent()
    {
        EasyTouch.On_SwipeStart -= On_SwipeStart;
        EasyTouch.On_Swipe -= On_Swipe;
        EasyTouch.On_SwipeEnd -= On_SwipeEnd;
    }

    void On_SwipeEnd(Gesture gesture)
    {
    }

    private Queue<Vector2> cameraSwipeQueue;
    void On_SwipeStart(Gesture gesture)
    {
        // Each new swipe starts with an empty queue, so samples from an earlier swipe are not
        // averaged in.
        cameraSwipeQueue = new Queue<Vector2>(10);
    }

    void On_Swipe(Gesture gesture)
    {
        // Very small time steps are skipped because dividing by them would produce extreme
        // velocities.
        if(gesture.deltaTime == 0.0f || gesture.deltaTime < 0.001f){
            return;
        }
        cameraSwipeQueue.Enqueue(gesture.deltaPosition / gesture.deltaTime);
        // Keeps only the 10 most recent samples.
        if (cameraSwipeQueue.Count > 10)
        {
            cameraSwipeQueue.Dequeue();
        }
    }

    bool _cancelSwipe;
    void CancelSwipeCamera()
    {
        _cancelSwipe = true;
    }

    IEnumerator SwipeCameraInertia(Vector3 _vec, float _scale)
    {
        // No inertia is applied while an effect overlay or event is running.
        if(CommonFunc.gameState == CommonFunc.GameState.EFFECT_OVERRAY || CommonFunc.gameState == CommonFunc.GameState.EVENT){
            yield break;
        }

        Vector3 vec = new Vector3(_vec.x, 0f, 0f);
        // A scale above 1 would make the glide grow without end.
        if (_scale > 1f)
        {
            yield break;
        }
        float uiScale = CommonFunc.GetUIRoot().transform.localScale.x;
        vec *= uiScale;
        _cancelSwipe = false;
        while (true)
        {
            if(CommonFunc.UIWindow != null && CommonFunc.UIWindow.name == "NetworkMessageWindow(Clone)"){
                yield break;
            }

            mainCameraManager.SetCameraPositionAdd(-vec);
            vec *= _scale;
            // The loop stops once the x speed falls below about 0.00316.
            if (vec.sqrMagnitude < 0.00001f)
            {
                break;
            }
            yield return null;
            // Cancellation is checked only after a frame has passed, so one step is always applied
            // first.
            if (_cancelSwipe)
            {
                yield break;
            }
        }
    }
}
