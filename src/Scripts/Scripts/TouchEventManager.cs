/*
 * Turns mouse and touch input into camera panning, pinch zoom, swipe inertia, taps, long presses
 * and drags for a 2D scene that has a separate UI camera. EasyTouch swipe and pinch events fill a
 * velocity queue and set a target orthographic size. Update applies that size, and on a press it
 * raycasts first against 3D colliders through the UI camera and then against 2D colliders through
 * the main camera, choosing from object names which coroutine to start. DragEvent pans the camera
 * and DragItem carries an item over the UI, while MoveCrop, MoveBuilding and MoveDecoration snap
 * an object being placed onto named areas and partitions, checked by CheckMoveBuilding and
 * CheckMoveDecoration. State is shared through CommonFunc fields such as dragItem, moveObject,
 * UIWindow and gameState, plus this class's static drag and skip flags, and scene objects are
 * reached through SendMessage without requiring a receiver.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Needs scene objects named MainCamera and UICamera, because Start looks both up by name and later
/// calls are made on them.
/// </summary>
public class TouchEventManager : MonoBehaviour {
	/// <summary>
	/// Scene layers assigned in the Inspector; of these, Start reads only ground, whose direct
	/// children it scans.
	/// </summary>
	public GameObject bg;
	public GameObject cloud;
	public GameObject back;
	public GameObject building;
	public GameObject ground;
	public GameObject front;

	/// <summary>
	/// Found by name in Start. The main camera shows the 2D scene and is moved and zoomed; the UI
	/// camera is used for raycasts against UI colliders and for placing dragged items.
	/// </summary>
	GameObject mainCamera = null;
	GameObject uiCamera = null;
	MainCameraManager mainCameraManager = null;

	private float baseBottom;

	/// <summary>
	/// Set on the first two-touch frame of a pinch-out so the midpoint and starting size are
	/// captured once per pinch; cleared when no touches remain or on release.
	/// </summary>
	private bool pinchFlg = false;

	/// <summary>
	/// Camera position when the pinch began; Vector3.zero marks no active pinch, and mouse release
	/// resets it to zero.
	/// </summary>
	private Vector3 pinchStartCameraPos;

	/// <summary>
	/// Screen-space midpoint of the two touches at pinch start, with z forced to 0; zooming in
	/// pulls the camera toward it.
	/// </summary>
	private Vector3 pinchTargetPoint;

	private float pinchStartOrthographicSize;

	/// <summary>
	/// Target size written by the pinch handlers; Update compares it with nowOrthgraphicSize and
	/// pushes it to MainCameraManager when they differ.
	/// </summary>
	private float orthographicSize;

	/// <summary>
	/// Last size handed to the camera manager; it equals the target when no zoom is pending.
	/// </summary>
	private float nowOrthgraphicSize;

	/// <summary>
	/// Static, so shared by every instance. While it is true, DragEvent stops panning. The pinch
	/// handlers and MoveShopItem set it, and the placement coroutines and On_PinchEnd clear it.
	/// </summary>
	private static bool dragFlg = false;

	private Vector3 dragStartPos;

	/// <summary>
	/// Static. When it is set, the next release skips menu closing and click dispatch and then
	/// clears it. DragItem resets it, and other code can set it through MouseUpCheckSkipFlg.
	/// </summary>
	private static bool mouseUpCheckSkipFlg = false;
    
    /// <summary>
    /// Object under the pointer since the press. It receives ReleaseEvent when the pointer moves to
    /// another object, or when the button goes up while no item is dragged.
    /// </summary>
    private GameObject rayObj = null;

    /// <summary>
    /// Frame counter that makes TapAnimation repeat its raycast only on every tenth call.
    /// </summary>
    private int nowTapCheckCount = 0;

    /// <summary>
    /// Object pressed for a possible long tap; cleared once OnLongTapEvent is sent, and on release.
    /// </summary>
    private GameObject tapObjct;

    /// <summary>
    /// Seconds held since the press, compared with longTapTime (0.5 seconds).
    /// </summary>
    private float tapTime = 0f;

    private float longTapTime = 0.5f;

    /// <summary>
    /// Static, so it survives between drags: the last open area MoveCrop snapped to, reused when
    /// the pointer is over a missing or closed area.
    /// </summary>
    private static string lastOpenAreaName = string.Empty;
    
    void Start() {		

		mainCamera = GameObject.Find("MainCamera");
		uiCamera = GameObject.Find("UICamera");

		mainCameraManager = mainCamera.GetComponent<MainCameraManager>();

		GameObject minTran = null;
		GameObject maxTran = null;

		// Tracks the ground children with the smallest and largest local x; the first child seeds
		// both.
		foreach(Transform tran in ground.transform) {
			if(minTran == null) {
				minTran = tran.gameObject;
				maxTran = tran.gameObject;
			}

			if(tran.localPosition.x < minTran.transform.localPosition.x) {
				minTran = tran.gameObject;
			} else if(tran.localPosition.x > maxTran.transform.localPosition.x) {
				maxTran = tran.gameObject;
			}
		}
		
        // Starts the camera at baseOrthographicSize (1) and seeds both size fields with it, so no
        // zoom is pending on the first Update.
        mainCamera.GetComponent<Camera>().orthographicSize = baseOrthographicSize;

        orthographicSize = mainCamera.GetComponent<Camera>().orthographicSize;

        nowOrthgraphicSize = orthographicSize;
		
        LimitCheckAndFix();
	}

	/// <summary>
	/// Whether a release may start swipe inertia; On_Swipe arms inertia only while this is true.
	/// Hitting a UI collider, pinching, dragging an item or moving an object sets it false.
	/// </summary>
	private bool isSwipe = true;

	/// <summary>
	/// Zoom limits: pinch-in clamps the target size to at most 2, and pinch-out clamps it to at
	/// least 0.7.
	/// </summary>
	private float orthoSizeMax = 2f;

	private float orthoSizeMin = 0.7f;

	private float baseOrthographicSize = 1f;

	/// <summary>
	/// Paired with OnDisable, so a disabled or destroyed component stops receiving EasyTouch's
	/// static events.
	/// </summary>
	private void OnEnable() {
		EasyTouch.On_SwipeStart += On_SwipeStart;
		EasyTouch.On_Swipe += On_Swipe;
		EasyTouch.On_SwipeEnd += On_SwipeEnd;
		EasyTouch.On_PinchIn += On_PinchIn;
		EasyTouch.On_PinchOut += On_PinchOut;
		EasyTouch.On_PinchEnd += On_PinchEnd;
    }

	private void OnDisable() {
		EasyTouch.On_SwipeStart -= On_SwipeStart;
		EasyTouch.On_Swipe -= On_Swipe;
		EasyTouch.On_SwipeEnd -= On_SwipeEnd;		
		EasyTouch.On_PinchIn -= On_PinchIn;
		EasyTouch.On_PinchOut -= On_PinchOut;
		EasyTouch.On_PinchEnd -= On_PinchEnd;
    }        

	/// <summary>
	/// Grows the target size, which zooms out, by deltaTime × deltaPinch / 25. At 0.016 s and a
	/// deltaPinch of 50 that is 0.032 per frame. Ignored while a UI window is open, during EVENT or
	/// EFFECT_OVERRAY, or when CommonFunc._isPinch is false.
	/// </summary>
	private void On_PinchIn(Gesture gesture) {
        if (CommonFunc.UIWindow == null && CommonFunc.gameState != CommonFunc.GameState.EVENT && CommonFunc.gameState != CommonFunc.GameState.EFFECT_OVERRAY && CommonFunc._isPinch) { 
            // Records where the camera was when the pinch began; zero is the no-pinch marker.
            if (pinchStartCameraPos == Vector3.zero) {
                pinchStartCameraPos = mainCamera.transform.position;
            }

            float val = (Time.deltaTime * gesture.deltaPinch / 25);

            // Builds on the camera's current size rather than the pending target, so the change
            // Update applied last frame is the base.
            orthographicSize = mainCamera.GetComponent<Camera>().orthographicSize + val;

            if (orthographicSize > orthoSizeMax) {
                orthographicSize = orthoSizeMax;
            }

            // Stops DragEvent from panning and keeps this pinch from arming swipe inertia.
            dragFlg = true;
			isSwipe = false;
        }
    }

    /// <summary>
    /// Shrinks the target size, which zooms in, clamped at 0.7. It also moves the camera toward the
    /// touch midpoint in proportion to how far the zoom has gone.
    /// </summary>
    private void On_PinchOut(Gesture gesture) {
        if (CommonFunc.UIWindow == null && CommonFunc.gameState != CommonFunc.GameState.EVENT && CommonFunc.gameState != CommonFunc.GameState.EFFECT_OVERRAY && CommonFunc._isPinch) {

            if (pinchStartCameraPos == Vector3.zero) {
                pinchStartCameraPos = mainCamera.transform.position;
            }

            float val = (Time.deltaTime * gesture.deltaPinch / 25);

            orthographicSize = mainCamera.GetComponent<Camera>().orthographicSize - val;

            if (orthographicSize < orthoSizeMin) {
                orthographicSize = orthoSizeMin;
            }

            dragFlg = true;
			isSwipe = false;

            // Puts the camera back at its pinch-start position on each call, so the offset below
            // is measured from there and does not add up over frames.
            mainCamera.transform.position = pinchStartCameraPos;

            // Only the first two-touch frame of the pinch captures the starting size and the
            // midpoint; later frames reuse them.
            if (!pinchFlg) {                
                if(Input.touchCount > 1) {
                    pinchFlg = true;

                    pinchStartOrthographicSize = mainCamera.GetComponent<Camera>().orthographicSize;

                    Vector3 touchPos0 = Input.GetTouch(0).position;
                    Vector3 touchPos1 = Input.GetTouch(1).position;

                    pinchTargetPoint = (touchPos0 + touchPos1) / 2f;
                    pinchTargetPoint.z = 0f;
                }
            }

            if (Input.touchCount > 1) {
                // Zoom range available from the start size, floored at 0.5 so a pinch begun near
                // the minimum still moves the camera gradually.
                float diff = pinchStartOrthographicSize - orthoSizeMin;

                if (diff < 0.5f) {
                    diff = 0.5f;
                }

                float nowDiff = pinchStartOrthographicSize - orthographicSize;

                // Fraction of that range covered so far. Example: start size 1 and min 0.7 give
                // diff 0.3, floored to 0.5. At size 0.9, nowDiff is 0.1 and ratio is 0.2, so the
                // camera moves 20% of the way toward the world point under the midpoint.
                float ratio = nowDiff / diff;

                Vector3 pos = mainCamera.GetComponent<Camera>().ScreenToWorldPoint(pinchTargetPoint) - mainCamera.transform.position;

                mainCamera.transform.AddPositionX(pos.x * ratio);
                mainCamera.transform.AddPositionY(pos.y * ratio);
                mainCamera.transform.SetPositionZ(0f);
            }
        }
    }

	/// <summary>
	/// Re-enables camera panning and swipe inertia once the pinch ends.
	/// </summary>
	private void On_PinchEnd(Gesture gesture) {
		dragFlg = false;
		isSwipe = true;
	}

	/// <summary>
	/// Each frame this skips fades, tracks the held object, checks for a long tap, and then either
	/// applies a pending zoom or handles press and release. A frame that applies a zoom handles no
	/// press or release.
	/// </summary>
	void Update () {
        if (FaderController.IsAlreadyFadeIn() || FaderController.IsAlreadyFadeOut()) {
            return;
        }
        
        // No touches left means the pinch is over, so the next pinch-out captures a new midpoint.
        if(Input.touchCount == 0) {
        	pinchFlg = false;
        }

        // While the button is held, TapAnimation follows the pointer. Once it is released, the
        // pressed object is told to release unless an item is still being dragged.
        if(Input.GetMouseButton(0) && rayObj != null) {
            TapAnimation();
        } else if(rayObj != null) {
            if(CommonFunc.dragItem == null) {
                rayObj.SendMessage("ReleaseEvent", SendMessageOptions.DontRequireReceiver);
            }
            
            rayObj = null;
        }

        // Removes a child named Hand from the dragged item while PlayerData.MysteryProgress is
        // below 7.
        if(CommonFunc.dragItem != null && CommonFunc.dragItem.transform.Find("Hand") && PlayerDataCenter.PlayerData.MysteryProgress < 7) {
            Destroy(CommonFunc.dragItem.transform.Find("Hand").gameObject);
        }

        // Long-tap detection: once the press has lasted 0.5 s and the pointer is within 25 pixels
        // of where it went down, inertia is cancelled. Outside tutorials, OnLongTapEvent then goes
        // to the pressed object if it is still under the pointer and nothing is being moved or
        // dragged.
        if(tapObjct != null) {
            tapTime += Time.deltaTime;

            float distance = Vector3.Distance(Input.mousePosition, dragStartPos);

            if(tapTime >= longTapTime && distance < 25f) {
                Ray ray = new Ray();
                RaycastHit hit = new RaycastHit();

                ray = uiCamera.GetComponent<Camera>().ScreenPointToRay(Input.mousePosition);

				CancelSwipeCamera();

                if (CommonFunc.TutorialNo == null) {
                    // A 3D hit through the UI camera takes precedence; the 2D scene raycast runs
                    // only when no UI collider is hit.
                    if (Physics.Raycast(ray.origin, ray.direction, out hit, float.PositiveInfinity)) {
						if (hit.collider != null) {
							if (tapObjct == hit.collider.gameObject) {
								if (CommonFunc.moveObject == null && CommonFunc.dragItem == null) {
									hit.collider.gameObject.SendMessage("OnLongTapEvent", SendMessageOptions.DontRequireReceiver);
									// Clearing tapObjct makes the long tap fire once; while the
									// conditions are not met, the check repeats every frame the
									// button is held.
									tapObjct = null;
								}
							}
						}
					} else {
						RaycastHit2D raycast = Physics2D.Raycast(mainCamera.GetComponent<Camera>().ScreenToWorldPoint(Input.mousePosition), Vector3.forward);

						if (raycast.collider != null) {
							if (tapObjct == raycast.collider.gameObject) {
								if(CommonFunc.moveObject == null && CommonFunc.dragItem == null) {
									raycast.collider.gameObject.SendMessage("OnLongTapEvent", SendMessageOptions.DontRequireReceiver);
									tapObjct = null;
								}
							}
						}
					}
                }
            }
        }

		// A pending zoom is applied through the camera manager and uses up the frame.
		if(orthographicSize != nowOrthgraphicSize) {
			mainCameraManager.SetCameraOrthographicSize(orthographicSize, true);

			nowOrthgraphicSize = orthographicSize;
		} else {		
			// Press: arm swipe, record the start point used by the 25-pixel tap and long-tap
			// tests, and stop any inertia glide.
			if(Input.GetMouseButtonDown (0)) {
				isSwipe = true;

				dragStartPos = Input.mousePosition;

				Ray ray = new Ray();
				RaycastHit hit = new RaycastHit();

				ray = uiCamera.GetComponent<Camera>().ScreenPointToRay(Input.mousePosition);

				CancelSwipeCamera();

				// UI colliders are tried first. A hit marks the press as not a swipe and becomes
				// the tap and release target. The collider's name then decides what happens, and
				// many branches return before the scene raycast below.
				if(Physics.Raycast(ray.origin, ray.direction, out hit, float.PositiveInfinity)) {

					isSwipe = false;

					tapObjct = hit.collider.gameObject;
				    rayObj = hit.collider.gameObject;

                    tapTime = 0f;

					// BgCommon is a UI hit that does nothing further on press.
					if(hit.collider.gameObject.name == "BgCommon") {
						return;
					} else if(hit.collider.gameObject.name == "Icon") {
						// Only icons under ItemTip or MarketStreetSelectItem react; an Icon
						// anywhere else returns at once. An ItemTip icon returns after opening its
						// tooltip, while a MarketStreetSelectItem icon falls through to the scene
						// raycast.
						if(hit.collider.transform.parent.name == "ItemTip" || hit.collider.transform.parent.name == "MarketStreetSelectItem") {
							if(hit.collider.gameObject.GetComponent<ButtonScale>() != null) {
								hit.collider.gameObject.GetComponent<ButtonScale>().OnPress(true);
							}

							if(hit.collider.transform.parent.name == "MarketStreetSelectItem") {
								hit.collider.transform.parent.GetComponent<ItemTip>().OnPressEvent();
							} else {
								string itemId = hit.collider.transform.parent.GetComponent<ItemTip>().ItemId;

								// Expects the icon to sit three levels below a silo or storage
								// window manager, which is told which tip is active.
								if(hit.collider.transform.parent.parent.parent.GetComponent<SiloWindowManager>() != null) {
									SoundManager.Instance.PlaySe(SoundManager.SeName.MoveBuilding, 1f);

									hit.collider.transform.parent.parent.parent.GetComponent<SiloWindowManager>().SetToolTipObj(hit.collider.transform.parent.gameObject);
								} else if(hit.collider.transform.parent.parent.parent.GetComponent<StorageWindowManager>() != null) {
									SoundManager.Instance.PlaySe(SoundManager.SeName.MoveBuilding, 1f);

									hit.collider.transform.parent.parent.parent.GetComponent<StorageWindowManager>().SetToolTipObj(hit.collider.transform.parent.gameObject);
								}

								// The tooltip becomes the dragged item, which the release branch
								// later drops on the UI object under the pointer.
								GameObject toolTip = CommonFunc.CreateToolTip(hit.collider.transform.parent, itemId, true, true);
								toolTip.GetComponent<ItemToolTip>().target = hit.collider.transform.parent;
								toolTip.GetComponent<ItemToolTip>().SetPos();

								CommonFunc.SetDragItem(toolTip);

								if(hit.collider.transform.parent.name == "ItemTip") {
									return;
								}
							}
						} else {
							return;
						}
					} else if(hit.collider.transform.name == "ItemTip") {
						if(hit.collider.transform.parent.parent.GetComponent<SiloWindowManager>() != null) {
							hit.collider.transform.parent.parent.GetComponent<SiloWindowManager>().SetToolTipObj(hit.collider.transform.gameObject);
						} else if(hit.collider.transform.parent.parent.GetComponent<StorageWindowManager>() != null) {
							hit.collider.transform.parent.parent.GetComponent<StorageWindowManager>().SetToolTipObj(hit.collider.transform.gameObject);
						}
					} else if(hit.collider.gameObject.name == "LvUpItemTip") {
						string itemId = hit.collider.gameObject.GetComponent<ItemTip>().ItemId;

						GameObject toolTip = CommonFunc.CreateToolTip(hit.collider.transform, itemId, true, false);
						CommonFunc.SetDragItem(toolTip);

						// Shifts the tooltip's Name and Detail children down by 25 and 40 units,
						// and starts its panel at render queue 4010.
						toolTip.transform.FindChild("Name").AddLocalPositionY(-25f);
						toolTip.transform.FindChild("Detail").AddLocalPositionY(-40f);

						toolTip.GetComponent<UIPanel>().renderQueue = UIPanel.RenderQueue.StartAt;
                        toolTip.GetComponent<UIPanel>().startingRenderQueue = 4010;

						return;
					} else if(hit.collider.gameObject.name == "ExtendItem") {
						// A tooltip is created only when no OrbWindow is open under the UI root;
						// either way the press ends here.
						if(CommonFunc.GetUIRoot().transform.FindChild("OrbWindow") == null) {
							string itemId = hit.collider.gameObject.GetComponent<ItemTip>().ItemId;

							GameObject toolTip = CommonFunc.CreateToolTip(hit.collider.transform, itemId, true, true);
							CommonFunc.SetDragItem(toolTip);
						}
						return;
					} else if(hit.collider.gameObject.name == "OrderItem") {
						string itemId = hit.collider.gameObject.GetComponent<ItemTip>().ItemId;

						GameObject toolTip = CommonFunc.CreateToolTip(hit.collider.transform, itemId, false, true);
						CommonFunc.SetDragItem(toolTip);

						SoundManager.Instance.PlaySe(SoundManager.SeName.MoveBuilding, 1f);
						return ;
					} else if(hit.collider.name == "HarvestBalloon") {
						hit.collider.gameObject.GetComponent<HarvestBalloon>().DragHarvestTool();

						StartCoroutine(DragItem());
					} else if(hit.collider.name == "Seed" || hit.collider.name == "Lure" || hit.collider.name == "MiningTool" || hit.collider.name == "TreeTool" || hit.collider.name == "CollectTool") {

                        // During one specific tutorial step, an item whose Icon uses one specific
                        // sprite is refused with a beep and not dragged.
                        if(CommonFunc.TutorialNo != null && CommonFunc.TutorialNo == "3015100042") {
                            if (hit.collider.transform.Find("Icon").GetComponent<UISprite>().spriteName == "item107") {
                                SoundManager.Instance.PlaySe(SoundManager.SeName.BEEP, 1f);
                                return;
                            }
                        }

                        hit.collider.gameObject.GetComponent<SelectItem>().DragItem();

                        StartCoroutine(DragItem());
                    } else if(hit.collider.name == "WorkItem") {
                        // During one specific tutorial step the work item is not dragged, and the
                        // press falls through to the scene raycast.
                        if (CommonFunc.TutorialNo == null || CommonFunc.TutorialNo != "3015100111") {
							SoundManager.Instance.PlaySe(SoundManager.SeName.MoveBuilding, 1f);

							hit.collider.gameObject.GetComponent<SelectWorkItem>().DragWorkItem();

							StartCoroutine(DragItem());

							return;
						}
					} else if(hit.collider.name == "BtnCountUp") {
						hit.collider.transform.parent.parent.parent.GetComponent<MarketStreetSelectCountWindow>().CountUp();
					} else if(hit.collider.name == "BtnCountDown") {
						hit.collider.transform.parent.parent.parent.GetComponent<MarketStreetSelectCountWindow>().CountDown();
					} else {
						return;
					}
				} else {
					// A press that hits no UI collider closes any balloon.
					CommonFunc.ChangeBalloon(null);
				}

				// Scene objects are 2D colliders, hit through the main camera at the pointer's
				// world position.
				RaycastHit2D raycast = Physics2D.Raycast(mainCamera.GetComponent<Camera>().ScreenToWorldPoint(Input.mousePosition), Vector3.forward);

				// When an object is being placed, RaycastAll lets it win over whatever lies in
				// front of it, and the last hit with the matching name is kept. Only the first of
				// the three placement kinds found under the scene root is checked.
				if (CommonFunc.GetSceneRootTran().Find("GroundObject/MoveCrop") != null) {
					RaycastHit2D[] moveCropRaycastList = Physics2D.RaycastAll(CommonFunc.GetMainCamera().GetComponent<Camera>().ScreenToWorldPoint(Input.mousePosition), Vector3.forward);

					for(int i = 0; i < moveCropRaycastList.Length; i++) {
						if(moveCropRaycastList[i].transform.gameObject.name == "MoveCrop") {
							raycast = moveCropRaycastList[i];
						}
					}
				} else if (CommonFunc.GetSceneRootTran().Find("Building/MoveBuilding") != null) {
					RaycastHit2D[] moveCropRaycastList = Physics2D.RaycastAll(CommonFunc.GetMainCamera().GetComponent<Camera>().ScreenToWorldPoint(Input.mousePosition), Vector3.forward);
					
					for(int i = 0; i < moveCropRaycastList.Length; i++) {
						if(moveCropRaycastList[i].transform.gameObject.name == "MoveBuilding") {
							raycast = moveCropRaycastList[i];
						}
					}
				} else if (CommonFunc.GetSceneRootTran().Find("Decoration/MoveDecoration") != null) {
					RaycastHit2D[] moveDecorationRaycastList = Physics2D.RaycastAll(CommonFunc.GetMainCamera().GetComponent<Camera>().ScreenToWorldPoint(Input.mousePosition), Vector3.forward);
					
					for(int i = 0; i < moveDecorationRaycastList.Length; i++) {
						if(moveDecorationRaycastList[i].transform.gameObject.name == "MoveDecoration") {
							raycast = moveDecorationRaycastList[i];
						}
					}
				}

				// Clears the scene selection before the new press picks one.
				CommonFunc.ChangeSceneSelectObject(null, null);

				if(raycast.collider != null) {
                    // A second finger down means a pinch, so no tap or drag is started.
                    if (Input.touchCount > 1) {
                        return;
                    }

                    tapObjct = raycast.collider.gameObject;
                    rayObj = raycast.collider.gameObject;
                    tapTime = 0f;

                    string colliderName = raycast.collider.gameObject.name;

                    // Pressing the object being placed resumes its placement coroutine instead of
                    // a camera pan.
                    if(colliderName == "MoveCrop") {
                        CommonFunc.dragItem = raycast.collider.gameObject;	
                        StartCoroutine(MoveCrop());
                        return;
                    } else if(colliderName == "MoveBuilding") {
                        CommonFunc.dragItem = raycast.collider.gameObject;
                        StartCoroutine(MoveBuilding());
                        return;
                    } else if(colliderName == "MoveDecoration") {
                        CommonFunc.dragItem = raycast.collider.gameObject;
                        StartCoroutine(MoveDecoration());
                        return;
                    } else if(colliderName.IndexOf("FieldRidge") == 0 && raycast.collider.gameObject.GetComponent<FieldRidgeManager>().CropManager != null && raycast.collider.gameObject.GetComponent<FieldRidgeManager>().CropManager.CropGrowStatus == CommonConst.CropGrowStatus.COMPLETE) {
                        GameObject dragObj = new GameObject("2000000011");
                        dragObj.transform.parent = CommonFunc.GetUIRoot().transform;
                        dragObj.layer = 5;
                        CommonFunc.SetDragItem(dragObj);
                        
                        StartCoroutine(DragItem());
                    } else if(colliderName.IndexOf("step02_fruit") == 0) {
                        GameObject dragObj = new GameObject("2000000012");
                        dragObj.transform.parent = CommonFunc.GetUIRoot().transform;
                        dragObj.layer = 5;
                        
                        CommonFunc.SetDragItem(dragObj);
                        StartCoroutine(DragItem());
                    }

                    // If another object is in move mode, pressing elsewhere ends that move.
                    // Otherwise the camera may pan, either with no UI window and no dragged item
                    // or when the dragged item is a move object, and the pressed object gets
                    // OnDownEvent when nothing is dragged.
                    if(CommonFunc.moveObject != null && CommonFunc.moveObject != tapObjct) {
                        CommonFunc.moveObject.SendMessage("MoveEnd", SendMessageOptions.DontRequireReceiver);
                    } else {
                        if(CommonFunc.UIWindow == null && CommonFunc.dragItem == null) {
                            StartCoroutine("DragEvent");
                        } else if(CommonFunc.dragItem != null && CommonFunc.IsMoveObject(CommonFunc.dragItem.name)) {
                            StartCoroutine("DragEvent");
                        }
                        
                        if(CommonFunc.dragItem == null) {
                        	raycast.collider.gameObject.SendMessage("OnDownEvent", SendMessageOptions.DontRequireReceiver);
                        }
                    }
                } else {
                    // Pressing empty scene space pans under the same rules and ends any move in
                    // progress.
                    if(CommonFunc.UIWindow == null && CommonFunc.dragItem == null) {
                        StartCoroutine("DragEvent");
                    } else if(CommonFunc.dragItem != null && CommonFunc.IsMoveObject(CommonFunc.dragItem.name)) {
                        StartCoroutine("DragEvent");
                    }

                    if(CommonFunc.moveObject != null) {                    
                        CommonFunc.moveObject.SendMessage("MoveEnd", SendMessageOptions.DontRequireReceiver);
                    }
                }
			} else if(Input.GetMouseButtonUp(0)) {
				// Release: pinch state is reset so the next pinch starts fresh.
				pinchFlg = false;
				pinchStartCameraPos = Vector3.zero;

				if(CommonFunc.UIWindow == null) {
					// Inertia uses the mean of the queued swipe velocities times 0.032, with decay
					// 0.86. Example: ten samples summing to (1000, 0) pixels per second average
					// (100, 0), giving a first step of (3.2, 0) before SwipeCameraInertia scales
					// it by the UI root scale.
					if(startCameraInertia) {
						Vector2 swipeTotal = Vector2.zero;
						int count = cameraSwipeQueue.Count;

						if(count > 0) {
							for(int i = 0; i < count; i++) {
								swipeTotal += cameraSwipeQueue.Dequeue();
							}

							StartCoroutine(SwipeCameraInertia(swipeTotal / count * 0.032f, 0.86f));
						}
					}

					startCameraInertia = false;
				}

				// Any object in move mode is told the long press ended.
				if(CommonFunc.moveObject != null) {
					CommonFunc.moveObject.SendMessage("OnLongTapEventEnd", SendMessageOptions.DontRequireReceiver);
				}

                tapObjct = null;

				Ray ray = new Ray();
				RaycastHit hit = new RaycastHit();
				
				ray = uiCamera.GetComponent<Camera>().ScreenPointToRay(Input.mousePosition);
				
				// For a release over a UI collider: cancel fishing, drop the dragged item on the
				// hit object, then clear the drag. Menu-related names keep the menu open and clear
				// the skip flag. Other names close the menu unless the skip flag is set, in which
				// case the check below clears it. Either way, a UI hit ends the release here.
				if(Physics.Raycast(ray.origin, ray.direction, out hit, float.PositiveInfinity)) {
					string hitName = hit.collider.gameObject.name;

					if(CommonFunc.gameState == CommonFunc.GameState.FISING && CommonFunc.actionObject != null) {
						CommonFunc.actionObject.SendMessage("ActionCancel", SendMessageOptions.DontRequireReceiver);
					}

					if(CommonFunc.dragItem != null) {
						hit.collider.gameObject.SendMessage("DropItem", CommonFunc.dragItem, SendMessageOptions.DontRequireReceiver);
					}

					CommonFunc.SetDragItem(null);

					if(hitName == "BgCommon" || hitName == "BtnMenuOpen" || hitName == "BtnShop" || hitName.IndexOf("Tab") > -1 || hitName == "ShopItem" || hitName == "ShopIcon") {
						mouseUpCheckSkipFlg = false;
						return;
					} else {
						if(!mouseUpCheckSkipFlg) {
							CommonFunc.CloseUIMenu();
							return;
						}
					}
				}

				// A set skip flag swallows one release, with no menu closing or click, and is then
				// cleared.
				if(mouseUpCheckSkipFlg) {
					mouseUpCheckSkipFlg = false;

					return;
				}

				// Drag items that are not move objects are dropped here; move objects keep their
				// drag for the placement flow.
				if(CommonFunc.dragItem != null && !CommonFunc.IsMoveObject(CommonFunc.dragItem.name)) {
					CommonFunc.SetDragItem(null);
				}

				float distance = Vector3.Distance(Input.mousePosition, dragStartPos);

				// A release under 25 pixels from the press position counts as a click. Menus are
				// closed, and the scene object gets OnClickEvent unless more than one touch is
				// down or CloseUIMenu returned true. During fishing, tapping anything but the
				// action object, or tapping empty space, cancels the action.
				if(distance < 25f) {
					RaycastHit2D raycast = Physics2D.Raycast(mainCamera.GetComponent<Camera>().ScreenToWorldPoint(Input.mousePosition), Vector3.forward);
					
					CommonFunc.ChangeSceneSelectObject(null, null);
					
					bool closeCheckFlg = CommonFunc.CloseUIMenu();
					
					if(raycast.collider != null) {
						if(CommonFunc.gameState == CommonFunc.GameState.FISING && raycast.collider.gameObject != CommonFunc.actionObject) {
							CommonFunc.actionObject.SendMessage("ActionCancel", SendMessageOptions.DontRequireReceiver);
						}
						
						if(Input.touchCount < 2 && !closeCheckFlg) {
							raycast.collider.gameObject.SendMessage("OnClickEvent", SendMessageOptions.DontRequireReceiver);
						}
					} else if(CommonFunc.actionObject != null) {
						CommonFunc.actionObject.SendMessage("ActionCancel", SendMessageOptions.DontRequireReceiver);
					}
				}
			}
		}
	}

	/// <summary>
	/// If move UI exists, returns gameState to NORMAL and sends CancelClick to that UI's parent.
	/// </summary>
	void MoveObjectCancel() {
		if(CommonFunc.moveObjectUI != null) {
			CommonFunc.gameState = CommonFunc.GameState.NORMAL;
			
			CommonFunc.moveObjectUI.transform.parent.SendMessage("CancelClick", SendMessageOptions.DontRequireReceiver);
		}
	}

	/// <summary>
	/// After a 0.5 s hold on the same shop collider, starts a shop item drag and blocks panning.
	/// The item then follows the pointer until it crosses to x &gt; 0 in the UI camera's world
	/// space, where placement starts with the coroutine matching the item's MoveType.
	/// </summary>
	IEnumerator MoveShopItem(GameObject obj) {
		bool flg = true;

		yield return new WaitForSeconds(0.5f);

		if(Input.GetMouseButton(0)) {
			Ray ray = new Ray();
			RaycastHit hit = new RaycastHit();
			
			ray = uiCamera.GetComponent<Camera>().ScreenPointToRay(Input.mousePosition);
			
			if(Physics.Raycast(ray.origin, ray.direction, out hit, float.PositiveInfinity)) {
				// Holding over another collider, or over none, cancels the drag; if the button was
				// already up, the loop below simply never runs.
				if(obj == hit.collider.gameObject) {
					hit.collider.transform.parent.GetComponent<ShopItem>().DragShopItem();
					dragFlg = true;
				} else {
					flg = false;
				}
			} else {
				flg = false;
			}
		}

		if(flg) {
			while(Input.GetMouseButton(0) == true) {
				if(CommonFunc.dragItem != null) {
					Vector3 position = uiCamera.GetComponent<Camera>().ScreenToWorldPoint(Input.mousePosition);
					
					// A z of -0.5 puts the item in front of the UI plane.
					CommonFunc.dragItem.transform.position = position + new Vector3(0f, 0f, -0.5f);
					
					// 左側判定
					if(position.x > 0) {
						ShopItem shopItem = CommonFunc.dragItem.transform.parent.GetComponent<ShopItem>();
						// Hands over to a placement coroutine and leaves the loop, so one drag
						// starts one placement coroutine at most.
						shopItem.Move();

						if(shopItem.MoveType == CommonConst.MoveType.GROUND) {
							StartCoroutine(MoveCrop());
						} else if(shopItem.MoveType == CommonConst.MoveType.BUILDING) {
							StartCoroutine(MoveBuilding());
						} else if(shopItem.MoveType == CommonConst.MoveType.DECORARION) {
							StartCoroutine(MoveDecoration());
						}

						break;
					}
				} else {
					break;
				}

                yield return null;
			}
		}
		
		yield break;
	}
	
	/// <summary>
	/// Runs each frame while the button is held and an item is dragged. It maps the pointer to an
	/// area and partition in GroundObject space, snaps the item there, and shows the OK button when
	/// the spot can take it. Only objSize 1 is positioned.
	/// </summary>
	public IEnumerator MoveCrop() {
		CommonFunc.gameState = CommonFunc.GameState.MOVE_ITEM;

		// A helper under GroundObject turns the pointer's world position into GroundObject local
		// coordinates; it is destroyed when the loop ends.
		GameObject moveObj = new GameObject("MoveObj");
		moveObj.transform.parent = CommonFunc.GetSceneRootTran().FindChild("GroundObject");
		moveObj.transform.localScale = Vector3.one;
        
        MoveObject move = CommonFunc.dragItem.GetComponent<MoveObject>();

		int objSize = move.objSize;
		string areaName = string.Empty;

		StageData stageData = PlayerDataCenter.StageData(Application.loadedLevelName);
		List<string> noEditAreaList = stageData.noEditAreaList;

		string prevAreaName = string.Empty;
        
		// Vertical offset of the ground partitions for this scene, parsed as a float from master
		// data.
		float sceneOffsetY = float.Parse(MasterDataCenter.getMasterArea[Application.loadedLevelName].GroundPartitionPosY);
		
		while(Input.GetMouseButton(0)) {
            isSwipe = false;

			if(CommonFunc.dragItem != null) {
				Vector3 position = mainCamera.GetComponent<Camera>().ScreenToWorldPoint(Input.mousePosition);
				moveObj.transform.position = position;

				// Shifting x by 147, half of the 294-unit area width, and y by the scene offset
				// puts both on the grid used below.
				float posX = moveObj.transform.localPosition.x + 147f;
				float posY = moveObj.transform.localPosition.y - sceneOffsetY;
				
				// 単体畑
				if(objSize == 1) {
					// パーティション
					int partitionNo = Mathf.RoundToInt((posY - 50f) / 120f) * -1;
					
					// エリアNo
					int areaNo = Mathf.RoundToInt((posX - ((partitionNo - 2) * 80)) / 294f);
					posX = areaNo * 294;
					
					// Rows are 120 units apart starting at y 50, counted downward, and each row
					// below shifts the area grid by 80 units. Example: posY -70 gives round(-1) ×
					// -1, which is partition 1; posX 500 then gives round((500 + 80) / 294), which
					// is area 2. The row is then clamped to 0–2.
					if(partitionNo < 0) {
						partitionNo = 0;
					} else if(partitionNo > 2) {
						partitionNo = 2;
					}

					if(0 <= partitionNo && partitionNo <= 2) {
						// エリア名を算出
						if(areaNo > 1) {
							// Areas above 1 map to the right side and the rest to the left: 2
							// gives R01, 1 gives L01, 0 gives L02, -1 gives L03.
							areaName = "R" + string.Format("{0:d2}", areaNo - 1);
						} else {
							areaName = "L" + string.Format("{0:d2}", Mathf.Abs(areaNo - 2));
						}

						// A missing or closed area falls back to the last open one, so the item
						// stays on open ground.
						bool areaEnableFlg = CommonFunc.CheckAreaName(areaName);

						if(areaEnableFlg && stageData.GetAreaData(areaName).IsOpen) {
							lastOpenAreaName = areaName;
						} else {
							areaName = lastOpenAreaName;
						}
						
						CommonFunc.dragItem.transform.localPosition = CommonFunc.GetGroundObjectPosition(areaName, partitionNo);

						MoveObject moveObject = CommonFunc.dragItem.GetComponent<MoveObject>();
						moveObject.areaNo = areaName;
						moveObject.partitionNo = partitionNo;

						// Only open, editable areas can be accepted. When the area changes, the
						// camera follows if it is below y 0.5.
						if(stageData.GetAreaData(areaName).IsOpen && !noEditAreaList.Contains(areaName)) {
							// 購入済み、または地面が空なら処理する
							if(prevAreaName != areaName) {
								if(CommonFunc.GetMainCamera().transform.position.y < 0.5f) {
									CommonFunc.MoveObjectFixCamera(CommonFunc.dragItem.transform.position);
								}
								
								prevAreaName = areaName;
							}

							// && binds tighter than ||, so OK shows on NORMAL ground, or when an
							// unbought item is back on its default area and partition.
							if(stageData.GetAreaData(areaName).GetGround(partitionNo).GroundType == CommonConst.GroundType.NORMAL || !moveObject.isBuy && moveObject.defaultAreaNo == areaName && moveObject.defaultPartitionNo == partitionNo) {                            
								CommonFunc.dragItem.SendMessage("ShowOkBtn", true, SendMessageOptions.DontRequireReceiver);
							} else {
                                CommonFunc.dragItem.SendMessage("ShowOkBtn", false, SendMessageOptions.DontRequireReceiver);
							}
						} else {
							// 未購入エリアでは処理しない
							if(stageData.GetAreaData(areaName).IsOpen) {
								// Open but non-editable areas still move the camera, but never
								// show OK.
								if(prevAreaName != areaName) {
									if(CommonFunc.GetMainCamera().transform.position.y < 0.5f) {
										CommonFunc.MoveObjectFixCamera(CommonFunc.dragItem.transform.position);
									}

									prevAreaName = areaName;
								}
							}

							CommonFunc.dragItem.SendMessage("ShowOkBtn", false, SendMessageOptions.DontRequireReceiver);
						}
					} else {
						CommonFunc.dragItem.SendMessage("ShowOkBtn", false, SendMessageOptions.DontRequireReceiver);
					}
				}
			} else {
				break;
			}
			
			yield return null;
		}
		
		// Ending the drag re-allows camera panning; gameState is left as MOVE_ITEM here.
		dragFlg = false;
		Destroy(moveObj);
		
		yield break;
	}

	/// <summary>
	/// Works like MoveCrop, but for buildings spanning objSize consecutive areas. The pointer picks
	/// the leftmost area, and the footprint must exist and be open. Position, OK button and camera
	/// follow update only when that area changes.
	/// </summary>
	public IEnumerator MoveBuilding() {
		CommonFunc.gameState = CommonFunc.GameState.MOVE_ITEM;
		
		GameObject moveObj = new GameObject("MoveObj");
		moveObj.transform.parent = CommonFunc.GetSceneRootTran().FindChild("Building");
		moveObj.transform.localScale = Vector3.one;

        MoveObject move = CommonFunc.dragItem.GetComponent<MoveObject>();

		int objSize = move.objSize;
		string leftAreaName = string.Empty;

		Vector3 prevObjCenterPos = Vector3.zero;
		Vector3 nowObjCenterPos = Vector3.zero;

		string nowClickAreaName = null;

		StageData nowStageData = PlayerDataCenter.StageData(Application.loadedLevelName);

		// Offset between the pointer and the building's centre, taken on the first frame so the
		// building does not jump to the pointer; zero marks it as not yet taken.
		float diffCenter = 0f;

        MoveObject moveObject = CommonFunc.dragItem.GetComponent<MoveObject>();
        string nowArea = moveObject.areaNo;
        
        while (Input.GetMouseButton(0)) {
            isSwipe = false;

            if (CommonFunc.dragItem != null) {
                Vector3 pos = CommonFunc.GetBuildingPosition(nowArea, objSize);

                Vector3 position = mainCamera.GetComponent<Camera>().ScreenToWorldPoint(Input.mousePosition);
				moveObj.transform.position = position;

				if(diffCenter == 0f) {
					diffCenter = moveObj.transform.localPosition.x - pos.x;
				}

				float posX = moveObj.transform.localPosition.x - diffCenter;

                int areaNo = 0;

                // Shifts x by half an area per extra size so the result is the leftmost area: size
                // 1 adds 147, size 2 adds nothing, size 3 subtracts 147. The result is then
                // divided by the 294-unit width.
                if(objSize == 1) {
					areaNo = Mathf.RoundToInt((posX + 147f) / 294f);
				} else if(objSize == 2) {
					areaNo = Mathf.RoundToInt((posX) / 294f);
				} else if(objSize == 3) {
					areaNo = Mathf.RoundToInt((posX - 147f) / 294f);
				}

                // Area numbers 0 and below are left areas, and 1 and above are right: 0 gives L01,
                // -1 gives L02, 1 gives R01, 2 gives R02.
                if(areaNo <= 0) {
					leftAreaName = "L" + string.Format("{0:d2}", Mathf.Abs(areaNo - 1));
				} else if(areaNo > 1) {
					leftAreaName = "R" + string.Format("{0:d2}", areaNo);
				} else if(areaNo == 1) {
					leftAreaName = "R01";
				}

                bool moveCheckFlg = true;
                List<string> checkAreaList = new List<string>(); // 右側のエリアをリストへ格納

				checkAreaList.Add(leftAreaName);

				string tmp = leftAreaName;

				// Adds the areas to the right for larger buildings; a missing neighbour makes the
				// spot invalid.
				if(objSize >= 2) {
					tmp = CommonFunc.GetRightAreaName(tmp);
					
					if(tmp == null) {
						
						moveCheckFlg = false;
					} else {
						checkAreaList.Add(tmp);
					}
				}

				if(objSize >= 3) {
					tmp = CommonFunc.GetRightAreaName(tmp);
					
					if(tmp == null) {
						moveCheckFlg = false;
					} else {
						checkAreaList.Add(tmp);
					}
				}

				// Every covered area must exist in the stage data and be open, otherwise the
				// building stays where it was.
				for(int i = 0; i < checkAreaList.Count; i++) {
					if(!nowStageData.GetAreaDataList().ContainsKey(checkAreaList[i])) {
						moveCheckFlg = false;
					}
					
					if(nowStageData.GetAreaDataList().ContainsKey(checkAreaList[i]) && !nowStageData.GetAreaData(checkAreaList[i]).IsOpen) {
						moveCheckFlg = false;
					}
				}

				if(moveCheckFlg) {
					// Starts from the object's current area, so nothing refreshes until the
					// pointer reaches a different valid area.
					if(nowClickAreaName == null) {
						nowClickAreaName = moveObject.areaNo;
					}

					moveObject.areaNo = leftAreaName;
					
					if(nowClickAreaName != leftAreaName) {
						nowClickAreaName = leftAreaName;
						
						if(CheckMoveBuilding(leftAreaName, objSize)) {
							CommonFunc.dragItem.SendMessage("ShowOkBtn", true, SendMessageOptions.DontRequireReceiver);
						} else {
							CommonFunc.dragItem.SendMessage("ShowOkBtn", false, SendMessageOptions.DontRequireReceiver);
						}

						nowObjCenterPos = CommonFunc.GetBuildingPosition(leftAreaName, objSize);
						CommonFunc.dragItem.transform.localPosition = nowObjCenterPos;

						string nextLeftAreaName = CommonFunc.GetLeftAreaName(leftAreaName);
						string nextRightAreaName = CommonFunc.GetRightAreaName(leftAreaName);
						
						// The camera follows only when both neighbours of the left area exist, at
						// least one of the three areas is open, and the snapped centre has
						// changed.
						if(nextLeftAreaName != null && nextRightAreaName != null && nowObjCenterPos != prevObjCenterPos) {
							if(nowStageData.GetAreaDataList().ContainsKey(nextLeftAreaName) && nowStageData.GetAreaDataList().ContainsKey(nextRightAreaName)) {
								if(nowStageData.GetAreaData(leftAreaName).IsOpen || nowStageData.GetAreaData(nextLeftAreaName).IsOpen || nowStageData.GetAreaData(nextRightAreaName).IsOpen) {
									CommonFunc.MoveObjectFixCamera(CommonFunc.dragItem.transform.position);
									prevObjCenterPos = nowObjCenterPos;
								}
							}
						}
					}
				}
			} else {
				break;
			}
			
			yield return null;
		}
		
		dragFlg = false;
		Destroy(moveObj);

		yield break;
	}

	/// <summary>
	/// Returns whether the building can be placed with its leftmost area at leftAreaName. Each
	/// covered area must exist, be open and not be in noEditAreaList. Any area that already holds a
	/// building must belong to the item's own default footprint, which is counted only for unbought
	/// items.
	/// </summary>
	public bool CheckMoveBuilding(string leftAreaName, int objSize) {
        MoveObject moveObject = CommonFunc.dragItem.GetComponent<MoveObject>();

        StageData nowStageData = PlayerDataCenter.StageData(Application.loadedLevelName);
		List<string> noEditAreaList = nowStageData.noEditAreaList;

        List<string> checkAreaList = new List<string>();
		List<string> originalAreaList = new List<string>();

        checkAreaList.Add(leftAreaName);

        if(objSize >= 2) {
			// leftAreaName is reused to walk rightward; a missing neighbour fails the check.
			leftAreaName = CommonFunc.GetRightAreaName(checkAreaList[0]);

			if(leftAreaName == null) {
				
				return false;
			} else {
				checkAreaList.Add(leftAreaName);
			}
		}

		if(objSize >= 3) {
			leftAreaName = CommonFunc.GetRightAreaName(checkAreaList[1]);
			
			if(leftAreaName == null) {
				return false;
			} else {
				checkAreaList.Add(leftAreaName);
			}
		}

        // Unbought items may return over their default footprint.
        if(!moveObject.isBuy) {
			originalAreaList.Add(moveObject.defaultAreaNo);

			if(objSize >= 2) {
				originalAreaList.Add(CommonFunc.GetRightAreaName(originalAreaList[0]));
			}

			if(objSize >= 3) {
				originalAreaList.Add(CommonFunc.GetRightAreaName(originalAreaList[1]));
			}
		}
		
		for(int i = 0; i < objSize; i++) {
			if(!nowStageData.GetAreaDataList().ContainsKey(checkAreaList[i])) {
				return false;
			}
			
			if(!nowStageData.GetAreaData(checkAreaList[i]).IsOpen) {
				return false;
			}
						
			if(noEditAreaList.Contains(checkAreaList[i])) {
				return false;
			}
		}
		
		for(int i = 0; i < objSize; i++) {
            AreaData area = nowStageData.GetAreaData(checkAreaList[i]);

			// A bought item has an empty original list, so any occupied area rejects it.
			if(area.IsBuilding) {
				if(nowStageData.GetAreaData(checkAreaList[i]).IsBuilding && originalAreaList.Contains(checkAreaList[i])){
					continue;
				} else {
					return false;
				}
			} else {
				continue;
			}
        }

        return true;
	}

	/// <summary>
	/// Gives the key of the count-th slot of a decoration, counting right from partition
	/// partitionNo of leftAreaName. A key is the area name plus a partition digit, and each area
	/// has partitions 0 and 1. For area X at partition 1: count 0 is X1, count 1 is partition 0 of
	/// X's right neighbour, count 2 is partition 1 of that neighbour. Counts above 2 give null.
	/// </summary>
	public string rightDecorationAreaName(string leftAreaName, int partitionNo, int count) {
		
		if(count == 0) {
			
			return leftAreaName + partitionNo;
		} else if(count == 1) {
			if(partitionNo == 0) {
				return leftAreaName + "1";
			} else {
				return CommonFunc.GetRightAreaName(leftAreaName) + "0";
			}
		} else if(count == 2) {
			return CommonFunc.GetRightAreaName(leftAreaName) + partitionNo;
		} else {
			return null;
		}
	}

	/// <summary>
	/// Splits a slot key into its first three characters as the area name and its fourth as the
	/// partition, so it expects three-character area names; int.Parse throws if that character is
	/// not a digit.
	/// </summary>
	public bool IsDecoration(string name) {
        string areaName = name.Substring(0, 3);
        int partitionNo = int.Parse(name.Substring(3, 1));

        return PlayerDataCenter.StageData(Application.loadedLevelName).GetAreaData(areaName).IsDecoration(partitionNo);
	}

	/// <summary>
	/// Returns whether a decoration of objSize slots can start at the given area and partition. The
	/// areas it touches must exist and be open, and any occupied slot must be in the item's default
	/// footprint, which counts only for unbought items.
	/// </summary>
	public bool CheckMoveDecoration(string leftAreaName, int partitionNo, int objSize) {
        MoveObject moveObject = CommonFunc.dragItem.GetComponent<MoveObject>();

        StageData nowStageData = PlayerDataCenter.StageData(Application.loadedLevelName);
		
		List<string> leftCheckAreaList = new List<string>();

		leftCheckAreaList.Add(leftAreaName);

		List<string> checkAreaNameList = new List<string>();
		List<string> originalAreaList = new List<string>();
		
		for(int i = 0; i < objSize; i++) {
			checkAreaNameList.Add(rightDecorationAreaName(leftAreaName, partitionNo, i));
		}

		if(!moveObject.isBuy) {
			for(int i = 0; i < objSize; i++) {
				originalAreaList.Add(rightDecorationAreaName(moveObject.defaultAreaNo, moveObject.defaultPartitionNo, i));
			}
		}

		// 中央判定かつ、2サイズでは右側をチェック
		if(objSize == 2 && partitionNo == 1) {
			leftAreaName = CommonFunc.GetRightAreaName(leftAreaName);

			if(leftAreaName == null) {
				return false;
			}

			leftCheckAreaList.Add(leftAreaName);
		}
		
		// A three-slot decoration always spans two areas, so the right neighbour is added too.
		if(objSize == 3) {
			leftAreaName = CommonFunc.GetRightAreaName(leftAreaName);

			if(leftAreaName == null) {
				return false;
			}

			leftCheckAreaList.Add(leftAreaName);
		}

		// Existence is tested on the area part of the slot keys, and openness on the areas
		// gathered above, index by index.
		for(int i = 0; i < leftCheckAreaList.Count; i++) {
            string name = checkAreaNameList[i].Substring(0, 3);

			// データが無い場合はチェックをしない(念のため)
			if(!nowStageData.GetAreaDataList().ContainsKey(name)) {
				return false;
			}
			
			if(!nowStageData.GetAreaData(leftCheckAreaList[i]).IsOpen) {				
				return false;
			}
		}

		// Occupied slots reject the spot unless they belong to the original footprint.
		for(int i = 0; i < objSize; i++) {			
			if(IsDecoration(checkAreaNameList[i])) { // 既に調度品がある場合
				if(IsDecoration(checkAreaNameList[i]) && originalAreaList.Contains(checkAreaNameList[i])) {
					continue;
				} else {
					return false;
				}
			} else { // 無いなら決定可能
				continue;
			}
		}

		return true;
	}

	/// <summary>
	/// Each frame while the button is held, maps the pointer to an area and one of its two
	/// partitions in Decoration space, checks the footprint and snaps the item. Unlike
	/// MoveBuilding, it re-evaluates and repositions on every valid frame.
	/// </summary>
	public IEnumerator MoveDecoration() {
		CommonFunc.gameState = CommonFunc.GameState.MOVE_ITEM;
		
		GameObject moveObj = new GameObject("MoveObj");
		moveObj.transform.parent = CommonFunc.GetSceneRootTran().FindChild("Decoration");
		moveObj.transform.localScale = Vector3.one;
        
        MoveObject moveObject = CommonFunc.dragItem.GetComponent<MoveObject>();

		int objSize = moveObject.objSize;
		string areaName = string.Empty;

		Vector3 prevObjCenterPos = Vector3.zero;
		Vector3 nowObjCenterPos = Vector3.zero;

		StageData nowStageData = PlayerDataCenter.StageData(Application.loadedLevelName);
        
		while(Input.GetMouseButton(0)) {
            isSwipe = false;

			if(CommonFunc.dragItem != null) {
				Vector3 position = mainCamera.GetComponent<Camera>().ScreenToWorldPoint(Input.mousePosition);
				moveObj.transform.position = position;

				float posX = moveObj.transform.localPosition.x;

				int areaNo = 0;
				int partitionNo = 0;

				// Areas are 294 units wide and partitions 147. Example: posX 400 gives area
				// round(253 / 294) = 1 and partition round(327 / 147) = 2, which mod 2 becomes 0.
				areaNo = Mathf.RoundToInt((posX - 147f) / 294f);
				partitionNo = Mathf.RoundToInt((posX - 73f) / 147f);

				partitionNo = Mathf.Abs(partitionNo % 2);

                // Size 2 shifts another 73 units, half a slot, so the pointer sits at the centre
                // of the two-slot footprint.
                if(objSize == 2) {
					areaNo = Mathf.RoundToInt((posX - 147f - 73f) / 294f);
					partitionNo = Mathf.RoundToInt((posX - 73f - 73f) / 147f);

					partitionNo = Mathf.Abs(partitionNo % 2);
				} else if(objSize == 3) {
					// Size 3 starts one slot further left: partition 1 becomes partition 0 of the
					// same area, and partition 0 becomes partition 1 of the previous area.
					if(partitionNo == 1) {
						partitionNo = 0;
					} else {
						areaNo--;
						partitionNo = 1;
					}
				}

                // Area -1 and below are left areas, and 0 and above are right: -1 gives L01, -2
                // gives L02, 0 gives R01, 1 gives R02. In the example above this yields R02 with
                // partition 0.
                if(areaNo <= -1) {
					areaName = "L" + string.Format("{0:d2}", Mathf.Abs(areaNo + 1) + 1);
				} else if(areaNo > -1) {
					areaName = "R" + string.Format("{0:d2}", areaNo + 1);
				}

                bool moveCheckFlg = true;
                List<string> checkAreaList = new List<string>(); // 右側のエリアをリストへ格納

				checkAreaList.Add(areaName);

				string tmp = areaName;

				// A size-2 piece starting on partition 1 spills into the right area; size 3 always
				// does.
				if(objSize == 2 && partitionNo == 1) {
					tmp = CommonFunc.GetRightAreaName(tmp);
					
					if(tmp == null) {	
						moveCheckFlg = false;
					} else {
						checkAreaList.Add(tmp);
					}
				}

				if(objSize >= 3) {
					tmp = CommonFunc.GetRightAreaName(tmp);
					
					if(tmp == null) {
						moveCheckFlg = false;
					} else {
						checkAreaList.Add(tmp);
					}
				}
				
				for(int i = 0; i < checkAreaList.Count; i++) {
					if(!nowStageData.GetAreaDataList().ContainsKey(checkAreaList[i])) {
						moveCheckFlg = false;
					}
					
					if(nowStageData.GetAreaDataList().ContainsKey(checkAreaList[i]) && !nowStageData.GetAreaData(checkAreaList[i]).IsOpen) {
						moveCheckFlg = false;
					}
				}
				
				// On a valid spot, the MoveObject records area, partition and size, which
				// CheckMoveDecoration and GetDecrationPosition then read.
				if(moveCheckFlg) {
					moveObject.areaNo = areaName;
					moveObject.partitionNo = partitionNo;
					moveObject.objSize = objSize;

					nowObjCenterPos = CommonFunc.GetDecrationPosition(areaName, partitionNo, moveObject.objSize);

					// The stock button is offered only for unbought items.
					if(!CommonFunc.dragItem.GetComponent<MoveObject>().isBuy) {
						CommonFunc.dragItem.SendMessage("ShowStockBtn", true, SendMessageOptions.DontRequireReceiver);
					} else {
						CommonFunc.dragItem.SendMessage("ShowStockBtn", false, SendMessageOptions.DontRequireReceiver);
					}

					if(CheckMoveDecoration(areaName, partitionNo, objSize)) {
						CommonFunc.dragItem.SendMessage("ShowOkBtn", true, SendMessageOptions.DontRequireReceiver);
					} else {
						CommonFunc.dragItem.SendMessage("ShowOkBtn", false, SendMessageOptions.DontRequireReceiver);
					}

					CommonFunc.dragItem.transform.localPosition = nowObjCenterPos;

					string nextLeftAreaName = CommonFunc.GetLeftAreaName(areaName);
					string nextRightAreaName = CommonFunc.GetRightAreaName(areaName);
					
					if(nextLeftAreaName != null && nextRightAreaName != null && nowObjCenterPos != prevObjCenterPos) {
						if(nowStageData.GetAreaDataList().ContainsKey(nextLeftAreaName) && nowStageData.GetAreaDataList().ContainsKey(nextRightAreaName)) {
							if(nowStageData.GetAreaData(areaName).IsOpen || nowStageData.GetAreaData(nextLeftAreaName).IsOpen || nowStageData.GetAreaData(nextRightAreaName).IsOpen) {
								CommonFunc.MoveObjectFixCamera(CommonFunc.dragItem.transform.position);
								prevObjCenterPos = nowObjCenterPos;
							}
						}
					}
				}
			} else {
				break;
			}

			yield return null;
		}
		
		dragFlg = false;
		Destroy(moveObj);

		yield break;
	}
	
	/// <summary>
	/// Carries the dragged item under the pointer while the button is held. It sends DragItemHover
	/// to the UI or scene object beneath, or HarvestCrop to the great-grandparent of a fruit
	/// collider. On release it clears the drag and sends DropItem with the item to the scene object
	/// under the pointer.
	/// </summary>
	IEnumerator DragItem() {
		// Kept locally because SetDragItem(null) clears the shared reference before the drop
		// message is sent.
		GameObject item = CommonFunc.dragItem;
		RaycastHit2D hit2d;

		while(Input.GetMouseButton(0) == true) {
			if(CommonFunc.dragItem != null) {
                isSwipe = false;
                
                Vector3 position = uiCamera.GetComponent<Camera>().ScreenToWorldPoint(Input.mousePosition);
				
				CommonFunc.dragItem.transform.position = new Vector3(position.x, position.y, -0.5f);
				
				Ray ray = new Ray();
				RaycastHit hit = new RaycastHit();
				
				ray = uiCamera.GetComponent<Camera>().ScreenPointToRay(Input.mousePosition);
				
				if(Physics.Raycast(ray.origin, ray.direction, out hit, float.PositiveInfinity)) {
					hit.collider.gameObject.SendMessage("DragItemHover", CommonFunc.dragItem, SendMessageOptions.DontRequireReceiver);
				} else {
					hit2d = Physics2D.Raycast(mainCamera.GetComponent<Camera>().ScreenToWorldPoint(Input.mousePosition), Vector3.forward);
					
					if(hit2d.collider != null) {
						if(hit2d.collider.name.IndexOf("step02_fruit") != -1) {
							hit2d.collider.transform.parent.parent.parent.gameObject.SendMessage("HarvestCrop", hit2d.collider.gameObject, SendMessageOptions.DontRequireReceiver);
						} else {
							hit2d.collider.gameObject.SendMessage("DragItemHover", CommonFunc.dragItem, SendMessageOptions.DontRequireReceiver);
						}
					}
				}
			}

            yield return null;
		}

        // Release restores swipe and clears the skip flag.
        isSwipe = true;
        MouseUpCheckSkipFlg = false;
		CommonFunc.SetDragItem(null);

		hit2d = Physics2D.Raycast(mainCamera.GetComponent<Camera>().ScreenToWorldPoint(Input.mousePosition), Vector3.forward);
		
		if(hit2d.collider != null) {
			hit2d.collider.gameObject.SendMessage("DropItem", item, SendMessageOptions.DontRequireReceiver);
		}
	}

	/// <summary>
	/// Pans the camera so the scene follows the finger, while the button is held and dragFlg is
	/// false. It stops when a UI window opens or a second touch appears. While an object is in move
	/// mode, it forwards OnLogTapMove each frame instead of panning.
	/// </summary>
	IEnumerator DragEvent() {
		Vector2 prevPosition = mainCamera.GetComponent<Camera>().ScreenToWorldPoint(Input.mousePosition);
		Vector2 curPosition = mainCamera.GetComponent<Camera>().ScreenToWorldPoint(Input.mousePosition);
		
		// マウス位置を取得
		Vector3 prevMousePosition = Input.mousePosition;
		Vector3 curMousePosition = Input.mousePosition;

		while(Input.GetMouseButton(0) == true && dragFlg == false) {
			if(CommonFunc.UIWindow != null) {
				yield break;
			}
			
			if(CommonFunc.moveObject != null) {
				CommonFunc.moveObject.SendMessage("OnLogTapMove", SendMessageOptions.DontRequireReceiver);

				yield return null;
				continue;
			}
			
			if(Input.touchCount > 1) {
				yield break;
			}
			
			// 現在のマウス位置を取得
			curMousePosition = Input.mousePosition;
			
			// 座標位置が変わったら(=ドラッグ動作をした場合)
			if(prevMousePosition != curMousePosition && CommonFunc.gameState != CommonFunc.GameState.EFFECT_OVERRAY && CommonFunc.gameState != CommonFunc.GameState.EVENT) {
				// マウス位置　＝　ゲーム画面内ワールド座標位置
				curPosition  = mainCamera.GetComponent<Camera>().ScreenToWorldPoint(curMousePosition);
				// Both screen positions are converted through the camera as it is now, so the
				// difference is only the finger's movement and not last frame's camera shift.
				prevPosition = mainCamera.GetComponent<Camera>().ScreenToWorldPoint(prevMousePosition);
				// 座標差分を取る　（「マウス位置」の前回と今回の差　）
				Vector2 posDiff = curPosition - prevPosition;

				Vector3 posDiff3 = new Vector3(posDiff.x, posDiff.y, 0f);
				// Moving by the negative difference keeps the same world point under the finger: a
				// 0.1-unit finger move to the right shifts the camera 0.1 to the left.
				mainCameraManager.SetCameraPositionAdd(-posDiff3);
			}

			// マウス位置を保存
			prevMousePosition = curMousePosition;  

			LimitCheckAndFix();
			
			yield return null;
		}

		yield break;
	}
	
	/// <summary>
	/// Called from Update while the button is held over an object. On every tenth call it raycasts
	/// again, UI first and then scene. When the pointer is over a different object, the old one
	/// gets ReleaseEvent and the new one is tracked; over nothing in the scene, the held object is
	/// released and cleared.
	/// </summary>
	private void TapAnimation() {
        nowTapCheckCount += 1;

        if(nowTapCheckCount >= 10) {
            nowTapCheckCount = 0;

            Ray ray = new Ray();
            RaycastHit hit = new RaycastHit();

            ray = uiCamera.GetComponent<Camera>().ScreenPointToRay(Input.mousePosition);

            if(Physics.Raycast(ray.origin, ray.direction, out hit, float.PositiveInfinity)) {
                if(rayObj != hit.collider.gameObject) {
                    if(rayObj != null) {
                        rayObj.SendMessage("ReleaseEvent", SendMessageOptions.DontRequireReceiver);
                    }

                    rayObj = hit.collider.gameObject;
                }
            } else {
                RaycastHit2D raycast = Physics2D.Raycast(mainCamera.GetComponent<Camera>().ScreenToWorldPoint(Input.mousePosition), Vector3.forward);

                CommonFunc.ChangeSceneSelectObject(null, null);

                if(raycast.collider != null) {
                    if(rayObj != raycast.collider.gameObject) {
                        if(rayObj != null) {
                            rayObj.SendMessage("ReleaseEvent", SendMessageOptions.DontRequireReceiver);
                        }

                        rayObj = raycast.collider.gameObject;
                    }
                } else {
                    rayObj.SendMessage("ReleaseEvent", SendMessageOptions.DontRequireReceiver);
                    rayObj = null;
                }
            }
        }
    }
	
	private void LimitCheckAndFix() {
      
	}

	/// <summary>
	/// Static accessors, so any code can stop or allow camera panning, or make the next release
	/// skip menu closing and clicks.
	/// </summary>
	public static bool DragFlg {
		get {
			return dragFlg;
		}
		
		set {
			dragFlg = value;
		}
	}

	public static bool MouseUpCheckSkipFlg {
		get {
			return mouseUpCheckSkipFlg;
		}
		
		set {
			mouseUpCheckSkipFlg  = value;
		}
	}


	/// <summary>
	/// Recent swipe velocities in pixels per second, at most ten, averaged on release to size the
	/// inertia glide.
	/// </summary>
	private Queue<Vector2> cameraSwipeQueue;
	/// <summary>
	/// Checked by SwipeCameraInertia after each frame; a press or long tap sets it to stop the
	/// glide.
	/// </summary>
	private bool cancelSwipe = false;
	private bool startCameraInertia = false;

	private void On_SwipeEnd(Gesture gesture) {
	}

	/// <summary>
	/// Each swipe starts with an empty queue, so velocities from earlier swipes do not count.
	/// </summary>
	private void On_SwipeStart(Gesture gesture) {
		cameraSwipeQueue = new Queue<Vector2>(10);
	}

	private void On_Swipe(Gesture gesture) {
		// Skips near-zero frame times, which would make the velocity huge or divide by zero.
		if (gesture.deltaTime < 0.001f)
			return;

		cameraSwipeQueue.Enqueue(gesture.deltaPosition / gesture.deltaTime);
		if (cameraSwipeQueue.Count > 10) {
			cameraSwipeQueue.Dequeue ();
		}

		// Inertia is armed only while isSwipe is true, so pinches, UI presses and drags never
		// glide.
		if (isSwipe) {
			startCameraInertia = true;
		}
	}

	/// <summary>
	/// Stops a running glide at its next frame and keeps the coming release from starting one.
	/// </summary>
	private void CancelSwipeCamera() {
		cancelSwipe = true;
		startCameraInertia = false;
	}

	/// <summary>
	/// Glides the camera by -vec, scaled by the UI root's x scale, and shrinks the step by _scale
	/// each frame until its squared length falls under 0.00001. With decay 0.86, a step of length
	/// 0.1 takes about 23 frames, since 0.1 × 0.86^23 ≈ 0.003. It does not run in EFFECT_OVERRAY or
	/// EVENT, and it rejects a scale above 1, which would grow the step.
	/// </summary>
	IEnumerator SwipeCameraInertia(Vector3 _vec, float _scale) {
		if(CommonFunc.gameState == CommonFunc.GameState.EFFECT_OVERRAY || CommonFunc.gameState == CommonFunc.GameState.EVENT) {
			yield break;
		}

		Vector3 vec = new Vector3(_vec.x, _vec.y, 0);

		if(_scale > 1f)
			yield break;

		float uiScale = CommonFunc.GetUIRoot().transform.localScale.x;
		
		vec *= uiScale;

		// Clears any earlier cancel so this glide is not stopped at once. The cancel check comes
		// after each yield, so the first step is always applied.
		cancelSwipe = false;

		while (true) {
			mainCameraManager.SetCameraPositionAdd (-vec);
			vec *= _scale;

			if (vec.sqrMagnitude < 0.00001f)
				break;

			yield return null;

			if (cancelSwipe)
				yield break;
		}
	}
}
