/*
 * Runs one mini-game screen: pick the right spot on a picture while a character cycles through
 * question lines. Init reads a mini-game master record and its text record, loads the character
 * and button atlases, fills the question list and sets up to fifteen answer buttons. Each button
 * is wired through UIButtonMessage to send either ClearBtnClick or FaildBtnClick to
 * MysteryQuestManager. Update rotates the question text every five seconds while isPlay is true,
 * and Clear or Faild stop that rotation. ShowResult swaps to the clear background and text, and
 * the hint handlers toggle between the talk bubble and the hint panel. Init must run before
 * ShowResult, which reads the records that Init stores.
 */
using UnityEngine;
using System.Collections.Generic;

public class MiniGame1Manager : MonoBehaviour {
	/// <summary>
	/// Prefix joined with ImgBg (in Init) or ImgCollect (in ShowResult) from the master record to
	/// load the background texture.
	/// </summary>
	private const string MYSTERY_QUSET_BG_PATH = "Texture/MysteryQuest/Bg/";
	/// <summary>
	/// Prefix joined with the quest ID to load the single atlas that every answer button draws
	/// from.
	/// </summary>
	private const string MYSTERY_QUSET_ATLAS_PATH = "Atlas/MysteryQuest/";
	/// <summary>
	/// Seconds each question line stays on screen before Update moves to the next one.
	/// </summary>
	private const float TEXT_CHANGE_TIME = 5.0f;
	
	/// <summary>
	/// Hidden by ShowResult; MysteryQuestManager shows it again after a failed attempt in event
	/// mode.
	/// </summary>
	public GameObject hintBtn;
	/// <summary>
	/// Hidden by ShowResult, and by MysteryQuestManager for event runs.
	/// </summary>
	public GameObject backBtn;

	public UITexture bgTexture;
	public UISprite charSprite;
	public UILabel resultLabel;

	public GameObject talkBg;
	public UILabel talkLabel;

	/// <summary>
	/// Reusable button pool: index 0 maps to master fields Btn1*, index 14 to Btn15*. Each entry
	/// needs a UISprite, a UIButtonMessage, a child named "Label", and a grandparent with a child
	/// named "FukidashiLabel", because SetBtn looks up all of them.
	/// </summary>
	public GameObject[] btnObjList;

	public GameObject hintObj;
	public UILabel hintText;

	/// <summary>
	/// Index into questionTextList; Update wraps it back to 0 after the last entry.
	/// </summary>
	private int questionTextNo;									//表示するテキストのNo
	private List<string> questionTextList;						//表示するテキストのリスト
	private bool isPlay;										//Updateを動かすかどうか
	/// <summary>
	/// Seconds accumulated since the last text change; Update resets it to 0 on every change.
	/// </summary>
	private float nowTextChangeTime;							//現在のテキスト変更時間

	private string mysteryQuestId;
	/// <summary>
	/// Kept so ShowResult can later read ImgCollect from the same record.
	/// </summary>
	private MasterMiniGame masterMiniGame;
	/// <summary>
	/// Kept so ShowResult can later read CorrectText.
	/// </summary>
	private MasterMiniGameText masterMiniGameText;

	/// <summary>
	/// 初期化処理
	/// </summary>	
	public void Init (MasterMiniGame masterMiniGame, string mysteryQuestId) {

		// Reset so that a second Init, for the next mini-game in the quest, starts at the first
		// question.
		questionTextNo = 0;

		//不思議クエストID
		this.mysteryQuestId = mysteryQuestId;
		//ミニゲームマスタ
		this.masterMiniGame = masterMiniGame;
		//ミニゲームテキストマスタ
		masterMiniGameText = MasterDataCenter.getMasterMiniGameText[masterMiniGame.TextId];

		//キャラ画像
		string charIdNum = masterMiniGame.CharId.Replace("Char", string.Empty);

		// The atlas name is built from CharId with "Char" removed, e.g. CharId "Char03" gives "03"
		// and loads "Atlas/Talk/chara03".
		GameObject talkObj = (GameObject)ResourceManager.Load("Atlas/Talk/chara" + charIdNum, typeof(GameObject), true);
		UIAtlas atlas = talkObj.GetComponent<UIAtlas>();

		charSprite.atlas = atlas;

		// Restores the talk state and hides the result label, which only ShowResult turns on.
		talkBg.SetActive(true);
		talkLabel.gameObject.SetActive(true);
		resultLabel.gameObject.SetActive(false);

		// Character "08" uses a sprite name with an extra "_p0" suffix, e.g. "chara08_0_p0"; any
		// other ID such as "03" gives "chara03_0".
		if(charIdNum == "08")	{
			charSprite.spriteName = "chara" + charIdNum + "_0_p0";
		}
		else	{
			charSprite.spriteName = "chara" + charIdNum + "_0";
		}

		charSprite.gameObject.SetActive(true);

		//問題文リスト
		questionTextList = new List<string>();

		// The text master marks an unused question slot with "0", so only the real lines are kept,
		// in slot order 1 to 4.
		if(masterMiniGameText.Question1Text != "0")	{
			questionTextList.Add(masterMiniGameText.Question1Text);
		}
		if(masterMiniGameText.Question2Text != "0")	{
			questionTextList.Add(masterMiniGameText.Question2Text);
		}
		if(masterMiniGameText.Question3Text != "0")	{
			questionTextList.Add(masterMiniGameText.Question3Text);
		}
		if(masterMiniGameText.Question4Text != "0")	{
			questionTextList.Add(masterMiniGameText.Question4Text);
		}

		// At least one question must be non-"0"; if the list is empty, indexing it throws
		// ArgumentOutOfRangeException.
		talkLabel.text = questionTextList[0];

		//ヒントテキスト
		hintText.text = masterMiniGameText.HintText;

		//ボタン用変数
		int btnNum = int.Parse(masterMiniGame.BtnNum);					//ボタンの数
		// The master stores a 1-based answer number, which is turned into a 0-based slot index.
		// For example, BtnCorrectNo "3" gives 2, so only the third button gets ClearBtnClick.
		// Non-numeric text makes int.Parse throw FormatException.
		int correctBtnNo = int.Parse(masterMiniGame.BtnCorrectNo) - 1;	//正解ボタン番号
		
		//背景初期化
		bgTexture.mainTexture = ResourceManager.Load(MYSTERY_QUSET_BG_PATH + masterMiniGame.ImgBg) as Texture;
		
		//ボタンリソース初期化
		talkObj = (GameObject)ResourceManager.Load(MYSTERY_QUSET_ATLAS_PATH + mysteryQuestId, typeof(GameObject), true);
		// talkObj is reused to hold the quest's button atlas; each ButtonNImg sprite name must
		// exist in this one atlas.
		atlas = talkObj.GetComponent<UIAtlas>();
		// Every pooled button is switched off first, so buttons left over from a previous
		// mini-game with more buttons don't stay visible.
		for(int i = 0; i < btnObjList.Length; i ++)	{
			btnObjList[i].GetComponent<UISprite>().atlas = atlas;
			btnObjList[i].SetActive(false);
		}

		//ボタン生成
		if(btnNum >= 1)	{	//1個目
			// The master Y is negated, so a larger value places the button lower; e.g. PosX "200"
			// and PosY "120" give local position (200, -120, 0).
			Vector3 btnPos = new Vector3(int.Parse(masterMiniGame.Btn1PosX), -int.Parse(masterMiniGame.Btn1PosY), 0.0f);
			// Only the slot whose index equals correctBtnNo is passed isAnswer true; all the
			// others become failure buttons.
			SetBtn(0, masterMiniGame.Btn1Img, int.Parse(masterMiniGame.Btn1Size), btnPos, masterMiniGameText.Btn1Text, (0 == correctBtnNo) ? true : false);
		}
		if(btnNum >= 2)	{	//2個目
			Vector3 btnPos = new Vector3(int.Parse(masterMiniGame.Btn2PosX), -int.Parse(masterMiniGame.Btn2PosY), 0.0f);
			SetBtn(1, masterMiniGame.Btn2Img, int.Parse(masterMiniGame.Btn2Size), btnPos, masterMiniGameText.Btn2Text, (1 == correctBtnNo) ? true : false);
		}
		if(btnNum >= 3)	{	//3個目
			Vector3 btnPos = new Vector3(int.Parse(masterMiniGame.Btn3PosX), -int.Parse(masterMiniGame.Btn3PosY), 0.0f);
			SetBtn(2, masterMiniGame.Btn3Img, int.Parse(masterMiniGame.Btn3Size), btnPos, masterMiniGameText.Btn3Text, (2 == correctBtnNo) ? true : false);
		}
		if(btnNum >= 4)	{	//4個目
			Vector3 btnPos = new Vector3(int.Parse(masterMiniGame.Btn4PosX), -int.Parse(masterMiniGame.Btn4PosY), 0.0f);
			SetBtn(3, masterMiniGame.Btn4Img, int.Parse(masterMiniGame.Btn4Size), btnPos, masterMiniGameText.Btn4Text, (3 == correctBtnNo) ? true : false);
		}
		if(btnNum >= 5)	{	//5個目
			Vector3 btnPos = new Vector3(int.Parse(masterMiniGame.Btn5PosX), -int.Parse(masterMiniGame.Btn5PosY), 0.0f);
			SetBtn(4, masterMiniGame.Btn5Img, int.Parse(masterMiniGame.Btn5Size), btnPos, masterMiniGameText.Btn5Text, (4 == correctBtnNo) ? true : false);
		}
		if(btnNum >= 6)	{	//6個目
			Vector3 btnPos = new Vector3(int.Parse(masterMiniGame.Btn6PosX), -int.Parse(masterMiniGame.Btn6PosY), 0.0f);
			SetBtn(5, masterMiniGame.Btn6Img, int.Parse(masterMiniGame.Btn6Size), btnPos, masterMiniGameText.Btn6Text, (5 == correctBtnNo) ? true : false);
		}
		if(btnNum >= 7)	{	//7個目
			Vector3 btnPos = new Vector3(int.Parse(masterMiniGame.Btn7PosX), -int.Parse(masterMiniGame.Btn7PosY), 0.0f);
			SetBtn(6, masterMiniGame.Btn7Img, int.Parse(masterMiniGame.Btn7Size), btnPos, masterMiniGameText.Btn7Text, (6 == correctBtnNo) ? true : false);
		}
		if(btnNum >= 8)	{	//8個目
			Vector3 btnPos = new Vector3(int.Parse(masterMiniGame.Btn8PosX), -int.Parse(masterMiniGame.Btn8PosY), 0.0f);
			SetBtn(7, masterMiniGame.Btn8Img, int.Parse(masterMiniGame.Btn8Size), btnPos, masterMiniGameText.Btn8Text, (7 == correctBtnNo) ? true : false);
		}
		if(btnNum >= 9)	{	//9個目
			Vector3 btnPos = new Vector3(int.Parse(masterMiniGame.Btn9PosX), -int.Parse(masterMiniGame.Btn9PosY), 0.0f);
			SetBtn(8, masterMiniGame.Btn9Img, int.Parse(masterMiniGame.Btn9Size), btnPos, masterMiniGameText.Btn9Text, (8 == correctBtnNo) ? true : false);
		}
		if(btnNum >= 10)	{	//10個目
			Vector3 btnPos = new Vector3(int.Parse(masterMiniGame.Btn10PosX), -int.Parse(masterMiniGame.Btn10PosY), 0.0f);
			SetBtn(9, masterMiniGame.Btn10Img, int.Parse(masterMiniGame.Btn10Size), btnPos, masterMiniGameText.Btn10Text, (9 == correctBtnNo) ? true : false);
		}
		if(btnNum >= 11)	{	//11個目
			Vector3 btnPos = new Vector3(int.Parse(masterMiniGame.Btn11PosX), -int.Parse(masterMiniGame.Btn11PosY), 0.0f);
			SetBtn(10, masterMiniGame.Btn11Img, int.Parse(masterMiniGame.Btn11Size), btnPos, masterMiniGameText.Btn11Text, (10 == correctBtnNo) ? true : false);
		}
		if(btnNum >= 12)	{	//12個目
			Vector3 btnPos = new Vector3(int.Parse(masterMiniGame.Btn12PosX), -int.Parse(masterMiniGame.Btn12PosY), 0.0f);
			SetBtn(11, masterMiniGame.Btn12Img, int.Parse(masterMiniGame.Btn12Size), btnPos, masterMiniGameText.Btn12Text, (11 == correctBtnNo) ? true : false);
		}
		if(btnNum >= 13)	{	//13個目
			Vector3 btnPos = new Vector3(int.Parse(masterMiniGame.Btn13PosX), -int.Parse(masterMiniGame.Btn13PosY), 0.0f);
			SetBtn(12, masterMiniGame.Btn13Img, int.Parse(masterMiniGame.Btn13Size), btnPos, masterMiniGameText.Btn13Text, (12 == correctBtnNo) ? true : false);
		}
		if(btnNum >= 14)	{	//14個目
			Vector3 btnPos = new Vector3(int.Parse(masterMiniGame.Btn14PosX), -int.Parse(masterMiniGame.Btn14PosY), 0.0f);
			SetBtn(13, masterMiniGame.Btn14Img, int.Parse(masterMiniGame.Btn14Size), btnPos, masterMiniGameText.Btn14Text, (13 == correctBtnNo) ? true : false);
		}
		if(btnNum >= 15)	{	//15個目
			Vector3 btnPos = new Vector3(int.Parse(masterMiniGame.Btn15PosX), -int.Parse(masterMiniGame.Btn15PosY), 0.0f);
			SetBtn(14, masterMiniGame.Btn15Img, int.Parse(masterMiniGame.Btn15Size), btnPos, masterMiniGameText.Btn15Text, (14 == correctBtnNo) ? true : false);
		}


		// Rotation starts only from here; until Init runs, isPlay keeps its default false and
		// Update does nothing.
		isPlay = true;
		nowTextChangeTime = 0.0f;
	}

	void Update () {
		if (isPlay) {
			nowTextChangeTime += Time.deltaTime;

			// Leftover time past five seconds is dropped when the timer resets. With three
			// questions the index runs 0→1→2→0, each line shown for about five seconds.
			if (nowTextChangeTime >= TEXT_CHANGE_TIME) {
				nowTextChangeTime = 0.0f;
				questionTextNo ++;
				if (questionTextNo >= questionTextList.Count) {
					questionTextNo = 0;
				}
				talkLabel.text = questionTextList[questionTextNo];
			}
		}
	}

	/// <summary>
	/// ボタンを有効にする
	/// </summary>
	/// <param name="btnNo">ボタンNo</param>
	/// <param name="btnImgName">ボタン画像名</param>
	/// <param name="btnSize">ボタンサイズ</param>
	/// <param name="btnPos">ボタン座標</param>
	/// <param name="btnText">ボタンテキスト</param>
	/// <param name="isAnswer">正解かどうか</param>
	private void SetBtn(int btnNo, string btnImgName, int btnSize, Vector3 btnPos, string btnText, bool isAnswer){
		// Turns on one pooled button, then sets its sprite, size, position, label and click
		// handler from the master values.
		btnObjList[btnNo].SetActive(true);

		UISprite btnSprite = btnObjList[btnNo].GetComponent<UISprite>();
		btnSprite.spriteName = btnImgName;
		btnSprite.MakePixelPerfect();
		// MakePixelPerfect first restores the sprite's native size, then both sides are scaled to
		// the requested width so the aspect ratio is kept. For example, a native 200×100 sprite
		// with btnSize 300 gives ratio 1.5, so the button becomes 300×150.
		float ratio = (float)btnSize / (float)btnSprite.width;
		btnSprite.width = btnSize;
		btnSprite.height = Mathf.RoundToInt((float)btnSprite.height * ratio);
		btnObjList[btnNo].transform.localPosition = btnPos;
		
		UILabel btnLabel = btnObjList[btnNo].transform.FindChild("Label").GetComponent<UILabel>();
		// As in the question texts, "0" means no label.
		if (btnText == "0") {
			btnLabel.text = string.Empty;
		}else {
			btnLabel.text = btnText;
		}
		btnLabel.effectStyle = UILabel.Effect.Outline8;
		// The outline colour copies the colour of the FukidashiLabel found under the button's
		// grandparent. If that object is not there, FindChild returns null and this line throws.
		btnLabel.effectColor = btnObjList[btnNo].transform.parent.parent.transform.FindChild("FukidashiLabel").GetComponent<UILabel>().color;
		btnLabel.effectDistance = new Vector2(4.0f, 4.0f);
		if(isAnswer){
			// UIButtonMessage calls the named function on click; these two names match the public
			// answer handlers in MysteryQuestManager.
			btnObjList[btnNo].GetComponent<UIButtonMessage>().functionName = "ClearBtnClick";
		}else{
			btnObjList[btnNo].GetComponent<UIButtonMessage>().functionName = "FaildBtnClick";
		}
	}
	
	/// <summary>
	/// ミニゲーム正解時対応
	/// </summary>
	public void Clear () {
		// Called when the quest enters CLEAR_ANIM; it only freezes the text rotation and leaves
		// the buttons on screen.
		isPlay = false;
	}

	/// <summary>
	/// ミニゲームクリア時対応
	/// </summary> 
	public void ShowResult () {
	
		// Reached only after the last mini-game is cleared. It removes every control and the talk
		// elements before showing the clear background and the result text.
		backBtn.SetActive(false);
		hintBtn.SetActive(false);
		
		for(int i = 0; i < btnObjList.Length; i ++)	{
			btnObjList[i].SetActive(false);
		}
		
		talkBg.SetActive(false);
		talkLabel.gameObject.SetActive(false);
		charSprite.gameObject.SetActive(false);
		
		bgTexture.mainTexture = ResourceManager.Load(MYSTERY_QUSET_BG_PATH + masterMiniGame.ImgCollect) as Texture;
		
		if(masterMiniGameText.CorrectText == "0")	{
			resultLabel.text = string.Empty;
		}else	{
			resultLabel.text = masterMiniGameText.CorrectText;
		}
		
		resultLabel.gameObject.SetActive(true);
	}

	/// <summary>
	/// ミニゲーム失敗時対応
	/// </summary> 
	public void Faild () {
		// Called when the quest enters FAILD_ANIM; it freezes the text rotation the same way Clear
		// does.
		isPlay = false;
	}

	/// <summary>
	/// ヒントボタンクリック
	/// </summary>
	public void HinBtnClick () {
		// The talk bubble is hidden while the hint is open. isPlay is left unchanged, so Update
		// keeps changing the hidden label's text.
		talkLabel.gameObject.SetActive(false);
		talkBg.SetActive(false);
		SoundManager.Instance.PlaySe(SoundManager.SeName.Ok, 1f, 1f);
		hintObj.SetActive(true);
	}

	/// <summary>
	/// ヒント閉じるボタンクリック
	/// </summary>
	public void HintCloseClick () {
		// Brings back the talk bubble that HinBtnClick hid.
		talkLabel.gameObject.SetActive(true);
		talkBg.SetActive(true);
		SoundManager.Instance.PlaySe(SoundManager.SeName.WindowClose, 1f, 1f); 
		hintObj.SetActive(false);
	}
}
