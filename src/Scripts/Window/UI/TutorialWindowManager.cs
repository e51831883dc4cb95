/*
 * Shows one tutorial popup chosen by a tutorial ID string and, once its close fade ends, starts
 * the next tutorial step or ends the tutorial. Awake plays the open sound and, for two IDs, turns
 * on and nearly hides the shared background. The caller then passes the ID to SetTutorial, which
 * maps it to a title ID and up to four text IDs from the popup text master. SetText shows the
 * child of contentsTran named after the ID and moves its filled labels into a new UIPanel.
 * OkBtnClick closes the window once, and the base close sequence ends in OnFadeOutComplete, which
 * switches on the same stored ID before the window is destroyed.
 */
using System;
using System.Collections.Generic;
using QL;
using UnityEngine;

/// <summary>
/// チュートリアルウィンドウ
/// </summary>
public class TutorialWindowManager : WindowBase {

	private const string ANIM_NAME = "Take 001";
	public GameObject okBtn;
	public UILabel okBtnLabel;
	public Transform contentsTran;
	public UILabel titleLabel;
	/// <summary>
	/// Set only by SetTutorial. It names the child of contentsTran that SetText shows, and it picks
	/// the follow-up action in OnFadeOutComplete.
	/// </summary>
	private string  tutorialNo;
	/// <summary>
	/// Becomes true on the first OK click, so later clicks cannot start the close sequence again.
	/// </summary>
	private bool isClick;

	private static Dictionary<string,int> nl;
	private static Dictionary<string,int> nm;
	
	private void Awake()
	{
		SoundManager.Instance.PlaySe(SoundManager.SeName.WindowOpen, 1.0f, 1.0f);
		
		// Reads the global tutorial ID rather than the tutorialNo field, because the field is only
		// filled by SetTutorial.
		if (CommonFunc.TutorialNo == "3015100130" || CommonFunc.TutorialNo == "3015100140") {
			Transform bgCommon = base.transform.FindChild("BgCommon");
			bgCommon.GetComponent<TweenAlpha>().enabled = true;
			// As a Color this is black with alpha 0.01, which leaves the background nearly
			// transparent while its tween is enabled.
			var color = new Vector4(0f, 0f, 0f, 0.01f);
			bgCommon.GetComponent<UISprite>().color = color;
		}
	}
	/// <summary>
	/// チュートリアルの番号をセットする(本編 100/ 野菜けん 200/ 素材けん 300/ マーケット 400
	/// </summary>
	/// <param name="no">番号</param>
	public void SetTutorial(string no) {
		// Key "0" of the popup text master supplies the OK button caption for every tutorial ID.
		okBtnLabel.text = MasterDataCenter.getMasterTutorialPopupText["0"].Text;
		tutorialNo = no;

		OkBtnActive();

		// Each case passes a title ID and then one to five more IDs. For example, "3015100003"
		// passes "110" and "111", so only the title and Label are set. An ID with no case falls to
		// default, which shows no contents child and leaves the title and labels as they were.
		switch (tutorialNo) {
		//石垣の下に埋もれているコメ袋とコンタを選択できるようにしてください
		//　テキスト1:ここにあったぞ
		//　テキスト2:うーん。これは・・・
		case "3015100000":
			SetText("10","11","12");
			break;

		//畝の横にコメ袋を含んだ複数のアイテムが落ちているので長押しできるようにしてください
		//　テキスト1:う～ん、ちょっと取りにくいな・・・
		//　テキスト2:おお！これなら一気にとれるぞ
		case "3015100011":
			SetText("100", "101", "102");
			break;
		//同じ位置に落ちている石の破片にコンタが自動で近づくのをやめて、
		//下にスワイプすると破片だけ拾えるようにしてください
		//　テキスト1:おっと、破片拾ってないや
		case "3015100003":
			SetText("110", "111");
			break;

		//画面可の芽吹大豆を含んだ複数のアイテムが落ちているので
		//横にスワイプしたら回収できるようにしてください
		//　テキスト1:芽吹大豆をたくさん拾ったぞ
		//　テキスト2:いまは使わないだろう。とっておこう
		case "3015100010":
			SetText("120","121","122");
			break;

		//作物を回収しに行くチュートリアルが終わったら、
		//右側にいる池にいるペルにタップすると反応するようにしてください
		//　テキスト1:ん、誰か呼ばれてるような・・・
		case "3015100040":
			SetText("200", "201");
			break;

		//白菜を収穫するためのチュートリアルを見てきたことにして、作物をある程度拾ったことにしてください
		//クエスト画面を開くとマイグラが反応するようにしてください
		//　テキスト1:お、アイテムランクが上がったぞ
		//　テキスト2:新しいアイテムが使えるようになったな
		//　テキスト3:くすりのもとをTikkAで作るためには・・・
		//　・画面中央左側がちょっと開けて、そこに手持ちの素材、やることが一覧になって表示される
		//　・その手持ちの素材が足りないで目指す素材を作れないことが確認できるようにする
		//　・Tikkaにお知らせの文面だが、作物Nの将来は、作物Zの栽培からっていうのが分かるようにする
		//　・加えて、そこに到達するために現在できること、やることがどのようにあるのか表示できるようにする。※1つでもいいです。
		//　　かならずしも階層型の表示出なくてもよく、上のレイヤーの1つ上から3つくらいをランダムに抽出した形でいいです。
		//　　4枚の作物以降で現在できることを3つ抽出するようにする
		case "3015100030":
			SetText("300", "301", "302");
			break;

		//トマトを収穫するためのチュートリアルを見てきたことにして、作物をある程度拾ったことにしてください
		//道具を作る・加工を受け取るときのUIの遷移を進行できるようにしてください
		//次の工程に進めるようにキラキラをマテリアルにつけてください
		//　テキスト1:なんだかいい感じの素材ができあがったぞ 
		case "3015100110":
			SetText("400", "401");
			break;

		//白菜から条件付き加工するためのチュートリアルを見てきたことにして、作物をある程度拾ったことにしてください
		//加工をタップするとウインドウが開いて、成功/失敗が発生して、SE/Voiceが発せられるようにしてください
		case "3015100071":
			SetText("500", "501", "502");
			break;

		//石垣の脇に落ちていたウツボカズラを回収できるようにしてください
		//　テキスト1:？？？え、３回って・・・
		//　テキスト2:そっか、しまった場所も増えたよね・・・
		case "3015100050":
			SetText("600", "601");
			break;

		//大豆から条件付き加工するためのチュートリアルを見てきたことにして、作物をある程度拾ったことにしてください
		//加工をタップするとウインドウが開いて、成功/失敗が発生して、SE/Voiceが発せられるようにしてください
		case "3015100080":
			SetText("700", "701", "702");
			break;

		//500ml不当交換が成功する前に、市場に「タルD」を納品しないで
		//「次へ」をタップするとたまり場に戻れるようにしてください
		//トレードチュートリアルが起動するのは3989です
		//　テキスト1:値段も高くなったことだし、売り時だよな・・・
		case "3015100130":
			SetText("800", "801");
			break;

		//チュートリアルにて 「1を入手する」のチュートリアルから場面を進めて
		//「エチル脂質」が納品される成功確率が１００％なるようにしてください
		//以降は、既存と同じようになります
		//　テキスト1:じゃあエチル脂質を納品して
		case "3015100140":
			SetText("900", "901");
			break;

		//チュートリアルにて、壁に埋もれていた宝探しが発動して無事に回収したら
		//すべて選べるようにしてください
		//　テキスト1:宝探しでゲットした宝箱を使えるようになった、
		//　テキスト２:これが使えるようになるせいで、なかなか先にすすめられない感じだね
		//　テキスト3:成長時間が早くなるみたいだよ
		case "3015100090":
			SetText("1000", "1001", "1002");
			break;

		//ご褒美として渡されたお賃金から納品をタップすると
		//このようなウインドウが開いて貰えるようにしてください
		//　テキスト1:どうしよう、もらってきた報酬を渡そう
		//　テキスト2：どれにしよう？
		case "3015100120":
			SetText("1100","1101");
			break;

		//ご褒美として渡された欠けた忘れないハート+１から
		//修理をタップすると
		//このようなウインドウが開いて貰えるようにしてください
		//　テキスト1:破片では納品できないが、
		//　テキスト2:貯金箱からは1つ降ろせるみたい
		//　テキスト3:目指すものが増えたね
		case "3015100180":
			SetText("1200","1201","1202");
			break;

		//テトロンの繊維を引けなかったら
		//※チュートリアル起動条件を修正させてください
		//茶畑にトレードチュートリアルを起動できるようにしてください
		//ストップレベルは本編クリア直後とちょっと前なので、
		//要チェックです
		//↓
		//畜産チュートリアルが終わった状態で
		//トレードチュートリアルを起動するようにしてください
		//起動具合は、ストップレベルを修正していただいたらOKです。
		//　テキスト1:また好きな端材を選べるよ
		//　テキスト2:今度は直接指名したいなぁ
		//　テキスト3:じゃあ指名しちゃいましょ
		case "3015100020":
			SetText("1300", "1301", "1302");
			break;

		//トレードをした後にチュートリアルを起動できるようにしてください
		//　テキスト1:そろそろ燃料を造りたいな
		case "3015100060":
			SetText("1400", "1401");
			break;
		//トレードチュートリアルを起動できるようにしてください
		//　テキスト1:繊維特化の農協だ
		//　テキスト2:そろそろ布か条件付き加工に使うんだろうな
		//　テキスト3:上限上げないとなぁ
		case "3015100100":
			SetText("1500", "1501", "1502");
			break;


		//メルマ終了前にモニター申請後にアップロードする画面遷移で使われます
		//　テキスト1:たくさんの感想をありがとー
		//　テキスト2:税金は国に納めて、人材育成とかいろいろするようなもんね	
		case "3015100082":
			SetText("1600", "1601");
			break;

		//回収時余り物回収に行くと終了に行くチュートリアル
		//　テキスト1:おつかれー
		//　テキスト2:ちょい待てよ
		//　テキスト3:♪	
		//　テキスト4:なんだこのメモ？
		case "3015101301":
			// This is the only case that passes four label IDs, so Label through Label4 are all
			// filled.
			SetText("1700", "1701", "1702", "1703", "1704");
			break;

		default:
			break;
		}
	}

	/// <summary>
	/// 説明文のセット
	/// </summary>
	/// <param name="titleId">タイトルのID</param>
	/// <param name="labelId1">説明文1のID</param>
	/// <param name="labelId2">説明文2のID</param>
	/// <param name="labelId3">説明文3のID</param>
	/// <param name="labelId4">説明文4のID</param>
	private void SetText(string titleId, string labelId1 = null, string labelId2 = null, string labelId3 = null, string labelId4 = null) {
		// The contents child named by tutorialNo must exist. FindChild returns null otherwise, and
		// this line would throw.
		contentsTran.FindChild (tutorialNo).gameObject.SetActive (true);

		// titleId and every label ID passed in must be keys of the popup text master.
		titleLabel.text = MasterDataCenter.getMasterTutorialPopupText[titleId].Text;

		// A new panel is placed under the contents child at scale one and at its origin, on layer
		// 5 with sortingOrder 5 and depth 50. The labels moved into it then draw with these panel
		// settings.
		var newPanelObj = new GameObject("Panel");
		newPanelObj.transform.parent = contentsTran.FindChild(tutorialNo).gameObject.transform;
		newPanelObj.transform.localScale = Vector3.one;
		newPanelObj.transform.localPosition = Vector3.zero;
		var panel = newPanelObj.AddComponent<UIPanel>();
		newPanelObj.layer = 5;
		panel.sortingOrder = 5;
		panel.depth = 50;

		// Each label is written before it is reparented, because the path tutorialNo/Label no
		// longer finds it once it sits under the new Panel. The literal backslash-n sequence in
		// the master text becomes a real newline. A null ID leaves that label untouched and in
		// place.
		if(labelId1 != null) {
			contentsTran.FindChild(tutorialNo + "/Label").GetComponent<UILabel>().text = MasterDataCenter.getMasterTutorialPopupText[labelId1].Text.Replace("\\n","\n");
			contentsTran.FindChild(tutorialNo + "/Label").transform.parent = newPanelObj.transform;
		}

		if(labelId2 != null) {
			contentsTran.FindChild(tutorialNo + "/Label2").GetComponent<UILabel>().text = MasterDataCenter.getMasterTutorialPopupText[labelId2].Text.Replace("\\n","\n");
			contentsTran.FindChild(tutorialNo + "/Label2").transform.parent = newPanelObj.transform;
		}

		if(labelId3 != null) {
			contentsTran.FindChild(tutorialNo + "/Label3").GetComponent<UILabel>().text = MasterDataCenter.getMasterTutorialPopupText[labelId3].Text.Replace("\\n","\n");
			contentsTran.FindChild(tutorialNo + "/Label3").transform.parent = newPanelObj.transform;
		}

		if(labelId4 != null) {
			contentsTran.FindChild(tutorialNo + "/Label4").GetComponent<UILabel>().text = MasterDataCenter.getMasterTutorialPopupText[labelId4].Text.Replace("\\n","\n");
			contentsTran.FindChild(tutorialNo + "/Label4").transform.parent = newPanelObj.transform;
		}
	}

	/// <summary>
	/// Start this instance.
	/// </summary>
	private void Start () {

	}
	
	/// <summary>
	/// ウインドウごとの更新
	/// </summary>
	protected override void DoUpdate () {

	}

    /// <summary>
    /// OKボタンの有効化
    /// </summary>
    public void OkBtnActive() {
        okBtn.SetActive(true);
    }

	/// <summary>
	/// OKボタンクリック
	/// </summary>
	public void OkBtnClick()
	{
		//連打対策
		if(isClick){
			return;
		}
		// The flag is set before CloseWindow, so a second tap during the base 0.3 s delay returns
		// early.
		isClick = true;

		//ウインドウを閉じるアニメ
		CloseWindow();
	}

	/// <summary>
	/// アニメーションが終わった時
	/// </summary>
	public override void OnFadeOutComplete()
	{
		// Runs when the reverse background fade ends. Depending on the stored ID, this either ends
		// the tutorial, points a hand at a scene or UI object, or starts a CommandTutorial step on
		// a scene object.
		switch(tutorialNo) {
		//石を破片にする
		case "3015100000":
			break;
		
		//打撃道具更新チュートリアル
		case "3015100002":
			CommonFunc.EndTutorial();
			break;

		//細いテキストを探しに行くチュートリアル
		case "3015100011":
			CommonFunc.CreateHand(CommonFunc.GetSceneRootTran().FindChild("GroundObject/FieldRidgeR030"), new Vector3(210f,0f,0f),false);
			break;
		
		//破片を拾うチュートリアル
		case "3015100003":
			CommonFunc.EndTutorial();
			break;

		//素材画面
		case "3015100010":
			// The hand's panel gets startingRenderQueue 3500, so its draw calls are queued after
			// ordinary UI panels that start lower.
			var hand = CommonFunc.CreateHand(CommonFunc.GetUIRoot().transform.FindChild("Anchor_BottomLeft/BtnShop"), new Vector3(200f,30f,0f),true);
			hand.GetComponent<UIPanel>().startingRenderQueue = 3500;
			//手がマーケットのパネルの子供になってるので、一個上の階層にずらす
			hand.transform.parent = hand.transform.parent.parent;
			break;

		//おかしちゃんのチュートリアル
		case "3015100040":
			Transform groundObj = CommonFunc.GetSceneRootTran().FindChild("GroundObject");
			// Every child of GroundObject is checked. The collecting check starts for each one
			// named FollenTree1 whose PointId is "s-f2". If none matches, nothing starts, but the
			// window still closes.
			foreach (Transform child in groundObj) {
				if (child.gameObject.name == "FollenTree1") {
					if (child.GetComponent<CollectingManager>().PointId == "s-f2") {
						CommonFunc.GetGameMain().GetComponent<CommandTutorial>().StartCheckCollecting(child);
					}
				}
			}
			break;

		//素材の工房り遷移
		case "3015100030":
			var hand2 = CommonFunc.CreateHand(CommonFunc.GetUIRoot().transform.FindChild("Anchor_BottomLeft/BtnShop"), new Vector3(200f,0f,0f),true);
			hand2.GetComponent<UIPanel>().startingRenderQueue = 3500;
			//手がマーケットのパネルの子供になってるので、一個上の階層にずらす
			hand2.transform.parent = hand2.transform.parent.parent;
			break;
		//農協ぽちっとチュートリアル
		case "3015100110":
			// Starts the workshop step on the scene object at Building/mach15.
			CommonFunc.GetGameMain().GetComponent<CommandTutorial>().StartWorkShopAction(CommonFunc.GetSceneRootTran().FindChild("Building/mach15"));
			break;

		case "3015100071":
			CommonFunc.EndTutorial();
			break;

		case "3015100080":
			CommonFunc.EndTutorial();
			break;

		// If a MarketWindow exists under the UI root it is removed, and then the tutorial ends. ID
		// 3015100140 does the same.
		case "3015100130":
			if (CommonFunc.GetUIRoot().transform.FindChild("MarketWindow") != null) {
				DestroyObject(CommonFunc.GetUIRoot().transform.FindChild("MarketWindow").gameObject);
			}
			CommonFunc.EndTutorial();
			break;

		case "3015100140":
			if (CommonFunc.GetUIRoot().transform.FindChild("MarketWindow") != null) {
				DestroyObject(CommonFunc.GetUIRoot().transform.FindChild("MarketWindow").gameObject);
			}
			CommonFunc.EndTutorial();
			break;
		//ツルチュートリアル場所指定
		case "3015100050":
			// Same scan as above, but for objects named TreeLarge whose LoggingManager AreaName is
			// "R07"; each match starts the logging step.
			Transform groundObj0501 = CommonFunc.GetSceneRootTran().FindChild("GroundObject");
			foreach (Transform child in groundObj0501) {
				if (child.name == "TreeLarge") {
					if (child.GetComponent<LoggingManager>().AreaName == "R07") {
						CommonFunc.GetGameMain().GetComponent<CommandTutorial>().StartLoggingAction(child);
					}
				}
			}
			break;

		case "3015100090":
			CommonFunc.EndTutorial();
			break;

		//メルマ破棄終了前
		case "3015100082":
			CommonFunc.EndTutorial();
			break;

		//メルマ終了
		case "3015100120":
			CommonFunc.EndTutorial();
			break;

		//メルマ終了
		case "3015100180":
			CommonFunc.EndTutorial();
			break;

		//メルマ終了
		case "3015100020":
			CommonFunc.EndTutorial();
			break;

		//メルマ終了
		case "3015100060":
			CommonFunc.EndTutorial();
			break;
			
		//チュートリアル終了
		case "3015101301":
			CommonFunc.EndTutorial();
			break;

		default:
			break;
		}

		// The base call comes last. It can end the tutorial for its own two IDs, and it destroys
		// this window.
		base.OnFadeOutComplete();
	}
}
