/*
 * Slides a talk character in or out on one talk slot. Exec reads the slot index from param[0], the
 * direction from param[1] (1 exits, anything else enters) and the character id from param[2]. For
 * a newly shown character it sets the name, atlas, sprite and eye motion, then starts scale,
 * character and plate tweens. The character tween's finish runs OnComplete, which counts finishes
 * in a static counter and returns the talk to Command status once CommonFunc.callback_count moves
 * have ended.
 */
using UnityEngine;

public class CommandMoveTo : Command {
	public static readonly string Id = typeof( CommandMoveTo ).Name.Replace( Tag, string.Empty );

  /// <summary>
  /// Slot index from param[0], kept as a field because OnComplete reuses it after the tween ends.
  /// </summary>
  private int idx;
  
  /// <summary>
  /// Static, so it counts completions across every CommandMoveTo instance rather than per command.
  /// </summary>
  private static int count = 0;

  public override void Exec() {
    talk.Status = TalkManager.StatusType.Wait;

    //トークウィンドウの背景黒を表示させる。
    CommonFunc.GetUIRoot().transform.FindChild("TalkWindow/BgCommon").gameObject.SetActive(true);
    
    //次でフェードしないので「トークシーン切り替え画像フラグ」を落としておく
    CommonFunc.talkSceneChangeFlg = false;
    
    //トークウィンドウのトークスピード1設定1のために
    idx = int.Parse(param[ 0 ]);
    talk.talkWindow[idx].transform.FindChild("AnchorBottom/NamePlate/Bg").gameObject.SetActive(true);
    talk.talkObj[idx].transform.Find("TalkBg").gameObject.SetActive(true);
    talk.charaSprite[idx].gameObject.SetActive(true);
    
    //トークキャラの移動の退場のため。
    idx = int.Parse(param[ 0 ]);
    // Replaces the tween's finish handler with OnComplete, so this command finishes only when the
    // slide ends.
    EventDelegate.Set(talk.charactorTween[idx].onFinished, OnComplete);

    // 名前エリアを非表示にしておく
    talk.talkObj[0].SetActive(false);
    talk.talkObj[1].SetActive(false);

    // Char90 hides the slot's name plate, talk background and sprite; any other id shows them and
    // fills them in below.
    if(param[2] != "Char90")
    {
      //新規でトークキャラを持ってくる際は、主人公音声かの余計な画像をOFF
      talk.talkWindow[idx].transform.FindChild("AnchorBottom/NamePlate/Bg").gameObject.SetActive(true);
      talk.talkObj[idx].transform.Find("TalkBg").gameObject.SetActive(true);
      talk.charaSprite[idx].gameObject.SetActive(true);

	    if ( param.Length > 2 ) {
        //トークキャラ名設定
        talk.nameLabel[ idx ].text
          = MasterDataCenter.getMasterCharaNameText[ MasterDataCenter.getMasterChara[ param[ 2 ] ].Name ].Name;

		    // 「チャーUP」アセットバンドル名置き換え
        var charFileNo = param[ 2 ].Substring(4,2);
        // The two characters after the four-letter prefix pick the atlas: for example, Char16
        // gives 16 and loads Atlas/Talk/chara16.
        var obj = (GameObject)ResourceManager.Load("Atlas/Talk/chara" + charFileNo, typeof(GameObject), true);
        var atlas = obj.GetComponent<UIAtlas>();
        talk.charaSprite[idx].atlas = atlas;

        // 表情差分をセット
        if(charFileNo == "08") {
          talk.charaSprite[idx].spriteName = "chara" + charFileNo + "_0_p0";
        }else{
          talk.charaSprite[idx].spriteName = "chara" + charFileNo + "_3";
        }


        // キャラクター目パチモーションさせる
        var path = "chara" + charFileNo + "_0";
        talk.talkEyeMove[ idx ].enabled = true;
        talk.talkEyeMove[ idx ].MoveEye(path);
      }
      // The appear sound plays only when this character enters, that is, when param[1] is 0.
      if(param[2] == "Char16" || param[2] == "Char16_0")
      {
        if(int.Parse(param[1]) == 0) {
          SoundManager.Instance.PlaySe(SoundManager.SeName.AppearAn, 1.0f, 1.0f);
        }
      }
    }
    else
    {
      talk.talkWindow[idx].transform.FindChild("AnchorBottom/NamePlate/Bg").gameObject.SetActive(false);
      talk.talkObj[idx].transform.Find("TalkBg").gameObject.SetActive(false);
      talk.charaSprite[idx].gameObject.SetActive(false);
    }
    //セリフ中のキャラの状態
    if(param.Length > 1 && int.Parse(param[1]) == 1 ) {
      // Exit: the sprite switches to the slot's stored expression. The window then shrinks from 1
      // to 0.5 over 0.2 s, and both tweens play backwards.
      talk.charaSprite[idx].spriteName = "chara"+ param[ 2 ].Substring( 4, 2 ) +"_"+ TalkManager.chara_expression[idx];
      talk.talkObj[idx].transform.localScale = Vector3.one;
      iTween.ScaleTo( talk.talkObj[idx]
        , iTween.Hash( "x", 0.5f, "y", 0.5f, "easeType", "easeOutQuad", "time", 0.2f ) );

      talk.charactorTween[idx].PlayReverse();

    // トークキャラクター背景プレートOut
    talk.charaPlateTween[idx].PlayReverse();

    } else {
      // Enter: the window starts at half scale and grows to full over 0.2 s while the character
      // and plate tweens play forward.
      talk.talkObj[ idx ].transform.localScale = Vector3.one * 0.5f;
      iTween.ScaleTo( talk.talkObj[idx]
        , iTween.Hash( "x", 1f, "y", 1f, "easeType", "easeOutQuad", "time", 0.2f ) );

      // トークキャラクターin
      talk.charactorTween[idx].PlayForward();

      // トークキャラクター背景プレートIn
      talk.charaPlateTween[idx].PlayForward();
    }    
  }

  public void OnComplete() {
    //退場後のトークウィンドウは非表示にしています
    if( param.Length > 1 && int.Parse( param[ 1 ] ) == 1 ) {
      // After an exit, the slot's talk object stays hidden.
      talk.talkObj[idx].SetActive( false );
    }
    count += 1;
    // With callback_count 2, the first finishing move only raises count to 1. The second reaches
    // 2, restores Command status and resets both counters, so the script waits for every move
    // started together.
    if( count >= CommonFunc.callback_count ) {
		  talk.Status = TalkManager.StatusType.Command;
		  CommonFunc.callback_count = 1;
      count = 0;
    }
    // Finish runs on every completion, so each command removes itself even while the status stays
    // Wait.
    Finish();
  }
}
