/*
 * Runs one numbered step of the prologue scenario, chosen by param[0]. Steps show the right-hand
 * speaker, play a dialogue line, hide the portrait, play the opening movie, pan the camera over
 * the airship, open user registration, run an earthquake, or lay a full-screen background. Exec
 * sets the talk status to Wait, and most steps set it back to Command and call Finish, either at
 * once, after an Invoke delay, or from a tween, fade, network or coroutine callback. A step-2 line
 * ends only through NextPage or CloseWindow: the first tap completes the typewriter and a later
 * tap finishes the command. Step 12 creates a child named "Talkbg", which steps 6 and 7 later find
 * by that name.
 */
using UnityEngine;
using System.Collections;
using System;
using System.Collections.Generic;
using System.Linq;

/// <summary>
/// プロローグ用
/// </summary>
public class CommandPrologue : Command
{
	public static readonly string Id = typeof(CommandPrologue).Name.Replace(Tag, "");

	/// <summary>
	/// Starts true and is only ever set to true here, so NextPage's gate depends in practice on
	/// showTextEndflg.
	/// </summary>
	private bool showFukidashiEndFlg = true;
	/// <summary>
	/// Set by the typewriter's onFinished callback (ShowTextEnd) or forced by NextPage when the
	/// player taps during typing.
	/// </summary>
	private bool showTextEndflg      = false;

	/// <summary>
	/// Step number from param[0]; NextPage acts only when it is 2.
	/// </summary>
	private int idx;

	/// <summary>
	/// Reciprocal of the UI root's x scale, used in step 12 to turn camera size into UI units; a
	/// root scale of 0.5 gives 2.
	/// </summary>
	private float rootScale;

	/// <summary>
	/// Supplies the camera width and height used to size the step-12 background.
	/// </summary>
	private MainCameraManager manager;

	/// <summary>
	/// int.Parse throws on a non-numeric param[0]; an unknown number reaches default, does nothing
	/// and leaves the status at Wait.
	/// </summary>
	public override void Exec()
	{
		// Wait holds the talk manager on this command until a step sets Command and calls Finish.
		talk.Status = TalkManager.StatusType.Wait;

		idx = int.Parse(param[0]);

		switch (idx)
		{
		    // ハヤテの初期化
		    case 1:
		        {
		            // Step 1 hides the common background and both name plates, then shows only the
		            // right-hand (index 1) bubble background and portrait.
		            CommonFunc.UIWindow.transform.FindChild("BgCommon").gameObject.SetActive(false);

		            CommonFunc.talkSceneChangeFlg = false;
		            talk.charaPlateTween[0].gameObject.SetActive(false);
		            talk.charaPlateTween[1].gameObject.SetActive(false);
		            talk.talkObj[1].transform.Find("TalkBg").gameObject.SetActive(true);
		            talk.charaSprite[1].gameObject.SetActive(true);

		            idx = int.Parse(param[0]);
		            var resourceName = "Atlas/Talk/chara01";

		            // Loads the portrait atlas as a GameObject and takes its UIAtlas component.
		            var asset = (GameObject)ResourceManager.Load(resourceName, typeof(GameObject));
		            var uiAtlas = asset.GetComponent<UIAtlas>();
		            talk.charaSprite[1].atlas = uiAtlas;

		            talk.charaSprite[1].spriteName = "chara01_0";
		            talk.charaSprite[1].gameObject.SetActive(true);

		            talk.charactorTween[1].PlayForward();

		            talk.talkEyeMove[1].enabled = true;
		            talk.talkEyeMove[1].MoveEye("chara01_0");

		            talk.charaPlateTween[1].gameObject.SetActive(true);
		            talk.charaPlateTween[1].PlayForward();

		            // The name stays a placeholder until a step-2 line supplies one in param[3].
		            talk.nameLabel[1].text = "？？？";

		            // Ends after one second so the portrait and plate tweens have time to play.
		            base.Invoke("CommandEnd", 1.0f);
		        }
		        break;
		        // ハヤテの会話
		    case 2:
		        {
		            // Step 2 parameters: [1] text, [2] expression, [3] optional name. A hidden
		            // bubble pops from half to full scale over 0.2 s.
		            if (!talk.talkObj[1].gameObject.activeSelf)
		            {
		                talk.talkObj[1].SetActive(true);
		                talk.talkObj[1].transform.localScale = Vector3.one * 0.5f;
		                iTween.ScaleTo(talk.talkObj[1], iTween.Hash("x", 1.0f, "y", 1, "easeType", "easeOutQuad", "time", 0.2f));
		                var arrow = talk.talkObj[1].transform.FindChild("Arrow");
		                arrow.gameObject.SetActive(true);
		            }

		            // An empty name keeps whatever the label already shows.
		            if (!string.IsNullOrEmpty(param[3]))
		            {
		                talk.nameLabel[1].text = param[3];
		            }

		            talk.closeBtn[1].SetActive(false);

		            // The arrow collider takes the tap that advances the line; NextPage hides it
		            // again.
		            var arrowCollider = talk.charactorTween[1].transform.FindChild("ArrowCollider");
		            arrowCollider.gameObject.SetActive(true);

		            // キャラセット
		            talk.charaSprite[1].spriteName = "chara01_" + param[2];

		            // Only expression 0 runs the eye animation; other expressions stop it and
		            // disable the component.
		            if (param[2] == "0")
		            {
		                talk.talkEyeMove[1].enabled = true;
		                talk.talkEyeMove[1].MoveEye("chara01_0");
		            }
		            else
		            {
		                talk.talkEyeMove[1].Stop();
		                talk.talkEyeMove[1].enabled = false;
		            }

		            // A literal backslash-n in the scenario text becomes a real line break, and
		            // the label is prefixed with an NGUI color tag.
		            talk.talkLabel[1].text = "[4C2408]" + param[1].Replace("\\n", "\n");

		            // TalkScale1 snaps the bubble to full scale once the 0.2 s pop tween has run.
		            Invoke("TalkScale1", 0.2f);
		            // Hides the left-hand bubble and label so only the speaker's side shows.
		            talk.talkObj[0].SetActive(false);
		            talk.talkLabelTween[0].gameObject.SetActive(false);
		            // Both branches restart the typewriter and hook ShowTextEnd; EventDelegate.Set
		            // replaces any earlier handler on onFinished.
		            if (!talk.talkObj[1].activeSelf)
		            {
		                talk.talkObj[1].transform.localScale = Vector3.one * 0.5f;
		                iTween.ScaleTo(talk.talkObj[1], iTween.Hash("x", 1.0f, "y", 1, "easeType", "easeOutQuad", "time", 0.2f));
		                talk.talkObj[1].SetActive(true);

		                showFukidashiEndFlg = true;

		                talk.talkLabelTween[1].gameObject.SetActive(true);
		                talk.talkLabel[1].GetComponent<TypewriterEffect>().ResetToBeginning();
		                EventDelegate.Set(talk.talkLabel[1].GetComponent<TypewriterEffect>().onFinished, new EventDelegate.Callback(ShowTextEnd));
		            }
		            else
		            {
		                talk.talkLabelTween[1].gameObject.SetActive(true);
		                talk.talkLabel[1].GetComponent<TypewriterEffect>().ResetToBeginning();
		                EventDelegate.Set(talk.talkLabel[1].GetComponent<TypewriterEffect>().onFinished, new EventDelegate.Callback(ShowTextEnd));
		            }
		        }
		        break;
		    // Step 3 is a half-second pause.
		    case 3:
		        Invoke("CommandEnd", 0.5f);
		        break;
		        // 立ち絵終了
		    case 4:
		        {
		            // Step 4 shrinks the bubble from full to half scale and reverses the portrait
		            // and plate tweens.
		            talk.talkObj[1].transform.localScale = Vector3.one;
		            iTween.ScaleTo(talk.talkObj[1], iTween.Hash("x", 0.5f, "y", 0.5f, "easeType", "easeOutQuad", "time", 0.2f, "oncomplete", "OnComplete", "oncompletetarget", gameObject));
		            talk.charactorTween[1].PlayReverse();
		            talk.charaPlateTween[1].PlayReverse();
		            talk.talkObj[1].SetActive(false);

		            // BGM fades first. When the screen has faded out it is cut, the opening movie
		            // starts (skippable by input in debug builds, with no controls in release
		            // builds), the command ends, and the home BGM begins.
		            SoundManager.Instance.StopBGM();
		            CommonFunc.FadeOut(s =>
		                {
		                    SoundManager.Instance.StopBGMImmediately();
		                    if (Debug.isDebugBuild)
		                    {
		                        StartCoroutine(MovieController.OnPlayMovie(MovieController.MovieNames.OPENING, Color.black, FullScreenMovieControlMode.CancelOnInput));
		                    }
		                    else
		                    {
		                        StartCoroutine(MovieController.OnPlayMovie(MovieController.MovieNames.OPENING, Color.black, FullScreenMovieControlMode.Hidden));
		                    }

		                    CommandEnd();
		                    SoundManager.Instance.PlayBGM(SoundManager.BgmName.AreaHome);
		                });
		        }
		        break;
		    case 5:
                // Step 5 ends the whole prologue and destroys this command object.
                PrologueEnd();
		        break;
		        // ムービー背景消え
		    case 6:
		        {
		            // Step 6 needs step 12 to have created "Talkbg"; it hides only the sprite and
		            // keeps the object for step 7.
		            var item = talk.talkWindow[1].transform.FindChild("Talkbg");
		            item.GetComponent<UISprite>().enabled = false;
		            CommandEnd();
		        }
		        break;
		        //ムービー終了後の處理
		    case 7:
		        {
		            // Step 7 removes "Talkbg" and fades in over 4 seconds.
		            talk.talkWindow[1].transform.FindChild("Talkbg").gameObject.SetActive(false);
		            CommonFunc.FadeIn(s => { }, null, 4f);

		            // GameObject.Find sees only active objects, so the title must still be active
		            // here.
		            GameObject.Find("FirstPlayScene/Title").SetActive(false);

		            var camera = CommonFunc.GetMainCamera();
		            // The camera starts 2.5 units up and eases down to 0 over 7 seconds.
		            camera.transform.localPosition = new Vector3(0, 2.5f);
		            iTween.MoveTo(camera, iTween.Hash("y", 0f, "easeType", "easeInOutQuad", "time", 7f));

		            var airship = GameObject.Find("Airship");
		            // The airship drifts to (3, 4) over 10 seconds after a 0.8 s delay.
		            iTween.MoveTo(airship, iTween.Hash("x", 3, "y", 4, "easeType", "easeInOutQuad", "time", 10f, "delay", 0.8f));

		            // A looping, fully 3D sound (spatialBlend 1) with linear rolloff from 0 to
		            // maxDistance, so it fades as the airship moves away from the camera.
		            var airshipAS = airship.AddComponent<AudioSource>();
		            airshipAS.clip = ResourceManager.Load("Sounds/Se/se_030") as AudioClip;
		            airshipAS.loop = true;
		            airshipAS.spatialBlend = 1.0f;
		            airshipAS.volume = 0.5f;
		            airshipAS.rolloffMode = AudioRolloffMode.Linear;
		            airshipAS.minDistance = 0;
		            // maxDistance is the distance from the camera to the point (2500, 3500, 0),
		            // converted from pixels by CameraPixelToNGUIRatio.
		            airshipAS.maxDistance = Vector3.Distance(CommonFunc.GetMainCamera().transform.position, new Vector3(2500 / CommonConst.CameraPixelToNGUIRatio, 3500 / CommonConst.CameraPixelToNGUIRatio, 0 / CommonConst.CameraPixelToNGUIRatio));
		            airshipAS.Play();

		            // The destroy delay counts from now, not from the end of the tween delay.
		            Destroy(airship, 10);

		            // The step ends after 8 seconds while the airship is still moving.
		            Invoke("CommandEnd", 8.0f);
		        }
		        break;
		    //　通常立ち絵へ戻す
		    case 8:
		        {
		            // Step 8 pops the bubble back in, restarts the portrait and plate tweens from
		            // the start, and clears the text.
		            talk.talkObj[1].transform.localScale = Vector3.one * 0.5f;
		            iTween.ScaleTo(talk.talkObj[1], iTween.Hash("x", 1.0f, "y", 1, "easeType", "easeOutQuad", "time", 0.2f));
		            talk.charactorTween[1].PlayForward();

		            talk.charactorTween[1].ResetToBeginning();
		            talk.charactorTween[1].PlayForward();

		            talk.charaPlateTween[1].PlayForward();
		            talk.charaPlateTween[1].ResetToBeginning();
		            talk.charaPlateTween[1].PlayForward();

		            talk.talkLabel[1].text = "";
		            Invoke("CommandEnd", 0.5f);
		        }
		        break;

		    case 9:
		        {
		            // Step 9 hides the portrait, resets the player to default data and opens the
		            // name-entry window.
		            talk.talkObj[1].transform.localScale = Vector3.one;
		            iTween.ScaleTo(talk.talkObj[1], iTween.Hash("x", 0.5f, "y", 0.5f, "easeType", "easeOutQuad", "time", 0.2f));
		            talk.charactorTween[1].PlayReverse();
		            talk.charactorTween[1].ResetToBeginning();
		            talk.charaPlateTween[1].PlayReverse();
		            talk.talkObj[1].SetActive(false);

                    SingletonMonoBehaviour<GameMain>.Instance.SetPlayerDefaultData();

		            var window = CommonFunc.CreateWindow("Prefabs/Common/Window/CreateUserWindow", "CreateUserWindow", SoundManager.SeName.None, false);
		            var setUserName = window.GetComponent<CreateUserWindowManager>();
		            // OK passes the typed name, which is stored and sent to RequestUserAdd. On
		            // success the window closes and the step ends after 1 s. On failure the name
		            // and network prefs are cleared and the window stays open for another try. The
		            // loading indicator is removed in both cases.
		            setUserName.SetOnClickOK(s =>
		                {
		                    print("新規ユーザー追加処理通信開始" + NetworkManager.GetNetworkDateTime().ToString("T"));
		                    PlayerDataCenter.PlayerData.Name = s;
		                    NetworkManager.RequestUserAdd(PlayerDataCenter.PlayerData.Name,
		                                                  (b, ss) =>
		                                                  {
		                                                      print("通信終了" + NetworkManager.GetNetworkDateTime().ToString("T"));
		                                                      if (b)
		                                                      {
		                                                          setUserName.CloseWindow();
		                                                          Invoke("CommandEnd", 1);
		                                                      }
		                                                      else
		                                                      {
		                                                          Debug.LogError("Creat User Failed " + ss);
		                                                          PlayerDataCenter.PlayerData.Name = string.Empty;
		                	
		                                                          // リトライ
		                                                          NetworkManager.ClearPlayerPrefsNetwork();
		                                                      }

		                                                      CommonFunc.DeleteLoading(false);

		                                                      print("ユーザー登録処理完了:" + NetworkManager.GetNetworkDateTime().ToString("T") + "\n--------------------------------------");
		                                                  });
		                });
		        }
		        break;
		    // Step 10 hides the portrait; Earthquake ends the command itself once its animation is
		    // done.
		    case 10:
		        {
		            talk.talkObj[1].transform.localScale = Vector3.one;
		            iTween.ScaleTo(talk.talkObj[1], iTween.Hash("x", 0.5f, "y", 0.5f, "easeType", "easeOutQuad", "time", 0.2f));
		            talk.charactorTween[1].PlayReverse();
		            talk.charactorTween[1].ResetToBeginning();
		            talk.charaPlateTween[1].PlayReverse();
		            talk.talkObj[1].SetActive(false);
		            StartCoroutine(Earthquake());
		        }
		        break;
		    // Step 11 hides the portrait and ends after half a second.
		    case 11:
		        {
		            talk.talkObj[1].transform.localScale = Vector3.one;
		            iTween.ScaleTo(talk.talkObj[1], iTween.Hash("x", 0.5f, "y", 0.5f, "easeType", "easeOutQuad", "time", 0.2f));
		            talk.charactorTween[1].PlayReverse();
		            talk.talkObj[1].SetActive(false);
		            talk.charaPlateTween[1].PlayReverse();
		            Invoke("CommandEnd", 0.5f);
		        }
		        break;
		    case 12:
		        {
		            // Step 12 builds a full-screen sprite under the right-hand talk window; with a
		            // root scale of 0.5 and a camera width of 640, the width becomes 1280.
		            rootScale = 1.0f / CommonFunc.GetUIRoot().transform.localScale.x;
		            manager = CommonFunc.GetMainCameraManager();

		            // load Atlas camera
		            var atlasPrefab = ResourceManager.Load("Atlas/Login/Login", typeof(GameObject)) as GameObject;

		            // Camera画面全面
		            var camera = new GameObject();
		            camera.transform.parent = talk.talkWindow[1].transform;
		            camera.transform.localScale = Vector3.one;
		            camera.transform.localPosition = Vector3.zero;

		            // Steps 6 and 7 find this object by this exact name.
		            camera.name = "Talkbg";

		            var spriteCamera = camera.AddComponent<UISprite>();
		            spriteCamera.atlas = atlasPrefab.GetComponent<UIAtlas>();
		            spriteCamera.spriteName = "op_01";

		            spriteCamera.transform.localPosition = Vector3.zero;
		            spriteCamera.transform.localScale = Vector3.one;

		            spriteCamera.type = UIBasicSprite.Type.Sliced;
		            spriteCamera.flip = UIBasicSprite.Flip.Nothing;
		            spriteCamera.color = Color.white;
		            // MakePixelPerfect sets the native size first; SetDimensions then stretches
		            // the sprite to the camera size in UI units.
		            spriteCamera.MakePixelPerfect();
		            spriteCamera.keepAspectRatio = UIWidget.AspectRatioSource.BasedOnWidth;
		            spriteCamera.SetDimensions((int)(manager.CameraWidth * rootScale), (int)(manager.CameraHeight * rootScale));
		            
		            // Zooms from 1.5 to 1.0 over 0.5 s; scale is 1.5 - 0.5 × curve value.
		            var tweenScale = camera.AddComponent<TweenScale>();
		            tweenScale.from = new Vector3(1.5f, 1.5f);
		            tweenScale.to = new Vector3(1.0f, 1.0f);
		            tweenScale.duration = 0.5f;;

		            var keyframe = new Keyframe[4];
		            keyframe[0] = new Keyframe(0f, 0f);
		            keyframe[1] = new Keyframe(0.5f, 0.5f, Mathf.Tan(45.0f), Mathf.Tan(45.0f));
		            // The curve overshoots: a value of 1.3 at 80% of the time gives scale 1.5 -
		            // 0.65 = 0.85, which settles at 1.0 by the end.
		            keyframe[2] = new Keyframe(0.8f, 1.3f);
		            keyframe[3] = new Keyframe(1.0f, 1.0f);
		            tweenScale.animationCurve = new AnimationCurve(keyframe);

		            tweenScale.style = UITweener.Style.Once;

		            // Ends after one second, once the 0.5 s zoom has finished.
		            Invoke("CommandEnd", 1);
		        }
		        break;
		    default:break;
		}
	}

    /// <summary>
    /// Shakes the Home UI by swapping the TweenPosition ends between the two diagonals (±25, ±10)
    /// about every 0.5 s. It then removes the tween, flips the character left and right four times,
    /// plays "ask-first" and waits for it to finish before ending the command.
    /// </summary>
    IEnumerator Earthquake()
    {
        SoundManager.Instance.PlaySe(SoundManager.SeName.Earthquake);
        // Path lookups only find active objects, so Home and char01 must be active.
        TweenPosition quake_anime = GameObject.Find("UI Root FirstPlay/Home").GetComponent<TweenPosition>();          
        quake_anime.PlayForward();
        quake_anime.duration = 0.05f;
        quake_anime.from = new Vector3(25.0f, 10.0f, 0 );
        quake_anime.to = new Vector3(-25.0f, -10.0f, 0);

        yield return new WaitForSeconds(0.1f);

        quake_anime.from = new Vector3(25.0f, -10.0f, 0);
        quake_anime.to = new Vector3(-25.0f, 10.0f, 0);

        GameObject jake = GameObject.Find("UI Root FirstPlay/Home/Character/char01");

        // Enabling char01's own TweenPosition starts its tween alongside the shake.
        jake.GetComponent<TweenPosition>().enabled = true;
        NpcBase npc = jake.GetComponent<NpcBase>();
        
        yield return new WaitForSeconds(0.4f);

        quake_anime.from = new Vector3(25.0f, 10.0f, 0);
        quake_anime.to = new Vector3(-25.0f, -10.0f, 0);       

        yield return new WaitForSeconds(0.5f);

        quake_anime.from = new Vector3(25.0f, -10.0f, 0);
        quake_anime.to = new Vector3(-25.0f, 10.0f, 0);

        yield return new WaitForSeconds(0.5f);

        quake_anime.from = new Vector3(25.0f, 10.0f, 0);
        quake_anime.to = new Vector3(-25.0f, -10.0f, 0);

        yield return new WaitForSeconds(0.5f);

        quake_anime.from = new Vector3(25.0f, -10.0f, 0);
        quake_anime.to = new Vector3(-25.0f, 10.0f, 0);

        yield return new WaitForSeconds(0.5f);

        quake_anime.from = new Vector3(25.0f, 10.0f, 0);
        quake_anime.to = new Vector3(-25.0f, -10.0f, 0);

        yield return new WaitForSeconds(0.5f);

        quake_anime.from = new Vector3(25.0f, -10.0f, 0);
        quake_anime.to = new Vector3(-25.0f, 10.0f, 0);

        yield return new WaitForSeconds(0.5f);
        // Removing the TweenPosition component stops the shake after half a second.
        Destroy(quake_anime, 0.5f);


        yield return new WaitForSeconds(0.5f);

        npc.BodyRFlip();

        yield return new WaitForSeconds(0.5f);

        npc.BodyLFlip();

        yield return new WaitForSeconds(0.5f);

        npc.BodyRFlip();

        yield return new WaitForSeconds(0.5f);

        npc.BodyLFlip();

        yield return new WaitForSeconds(0.5f);

        var anime = jake.GetComponent<Animation>();
        anime.Play("ask-first");

        // Polls once per frame until the animation stops playing.
        while (anime.IsPlaying("ask-first"))
        {
            yield return null;
        }
        Invoke("CommandEnd", 0.0f);
    }

	/// <summary>
	/// Hides the bubble and runs the background fade-in directly, without going through a tween
	/// callback.
	/// </summary>
	void AppearMoon()
	{
		talk.talkObj[1].SetActive(false);
		OnComplete();
	}

	public void ShowTextEnd()
	{
		showTextEndflg = true;
	}

	/// <summary>
	/// A tap with text still typing completes the typewriter. A tap after typing finishes ends the
	/// command, but only if the close button is hidden.
	/// </summary>
	public void NextPage()
	{
		if (idx != 2)
			return;

		if (showTextEndflg && showFukidashiEndFlg)
		{
			var arrowCollider   = talk.charactorTween[1].transform.FindChild("ArrowCollider");
			arrowCollider.gameObject.SetActive(false);

			if (!talk.closeBtn[1].activeSelf)
			{
                SoundManager.Instance.PlaySe(SoundManager.SeName.Talk);
				talk.Status = TalkManager.StatusType.Command;
				Finish();
			}
		}
		else
		{
			if (showFukidashiEndFlg)
			{
				showTextEndflg = true;
				talk.talkLabel[1].GetComponent<TypewriterEffect>().Finish();
			}
		}
	}

	/// <summary>
	/// While text is typing this acts like NextPage; afterwards it ends the command whether or not
	/// the close button is showing.
	/// </summary>
	public void CloseWindow()
	{
		if (showTextEndflg == false)
		{
			NextPage();
		}
		else
		{
            SoundManager.Instance.PlaySe(SoundManager.SeName.Talk);
			talk.Status = TalkManager.StatusType.Command;
			Finish();
		}
	}

	/// <summary>
	/// Invoke, iTween and callbacks reach this method by its string name, so renaming it breaks
	/// those calls.
	/// </summary>
	public void CommandEnd()
	{
		talk.Status = TalkManager.StatusType.Command;
		Finish();
	}

	/// <summary>
	/// Hides BgCommon and adds a 2-second alpha 0-to-1 TweenColor whose onFinished calls
	/// CommandEnd.
	/// </summary>
	public void OnComplete()
	{
		var camera = CommonFunc.GetUIRoot().transform.FindChild("TalkWindow/BgCommon").gameObject;
		camera.SetActive(false);

		var tweenColor = camera.AddComponent<TweenColor>();
		tweenColor.duration = 2.0f;
		tweenColor.from = new Vector4(1, 1, 1, 0);
		tweenColor.to = new Vector4(1, 1, 1, 1);
		EventDelegate.Set(tweenColor.onFinished, new EventDelegate.Callback(CommandEnd));
		tweenColor.PlayForward();
	}

	/// <summary>
	/// Notifies FirstPlayController, clears the talk-event flag and calls Finish before destroying
	/// this command's GameObject.
	/// </summary>
	public void PrologueEnd()
	{
        SingletonMonoBehaviour<FirstPlayController>.Instance.PrologueEnd();
        talk.Status = TalkManager.StatusType.Command;
        CommonFunc.talkEventOnFlg = false;
        Finish();
        UnityEngine.Object.Destroy(gameObject);
	}

	/// <summary>
	/// Called by Invoke in step 2 to pin the bubble at full scale.
	/// </summary>
	public void TalkScale1()
	{
		talk.talkObj[1].transform.localScale = Vector3.one;
	}
}
