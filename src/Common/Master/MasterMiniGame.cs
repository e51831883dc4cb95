using UnityEngine;

/// <summary>
/// ミニゲーム
/// </summary>
public class MasterMiniGame : MasterData {
	
	/// <summary>
	/// コンストラクタ
	/// </summary>
	public MasterMiniGame()
	{
	}
	
	/// <summary>
	/// ミニゲームID
	/// </summary>
	public string MiniGameId {
		get {
			// Every value is returned as the raw string under its key; no field is parsed or
			// checked here.
			return data["mini_game_id"];
		}
		set {
			data["mini_game_id"] = value ;
		}
	}
	
	/// <summary>
	/// ルールID
	/// </summary>
	public string RuleId {
		get {
			// RuleId and CharId are text ids, so lookups must use the same string form as the
			// target table.
			return data["rule_id"];
		}
		set {
			data["rule_id"] = value ;
		}
	}
	
	/// <summary>
	/// キャラID
	/// </summary>
	public string CharId {
		get {
			return data["char_id"];
		}
		set {
			data["char_id"] = value ;
		}
	}
	
	/// <summary>
	/// ミニゲーム説明文
	/// </summary>
	public string TextId {
		get {
			return data["text_id"];
		}
		set {
			data["text_id"] = value ;
		}
	}
	
	/// <summary>
	/// ゲーム背景画像
	/// </summary>
	public string ImgBg {
		get {
			// ImgBg is a stored image name; resolving it to an asset is left to the caller.
			return data["img_bg"];
		}
		set {
			data["img_bg"] = value ;
		}
	}
	
	/// <summary>
	/// 正解演出画像
	/// </summary>
	public string ImgCollect {
		get {
			return data["img_correct"];
		}
		set {
			data["img_correct"] = value ;
		}
	}
	
	/// <summary>
	/// 正解選択肢
	/// </summary>
	public string BtnCorrectNo {
		get {
			// BtnCorrectNo is text. Comparing it with a pressed button number needs parsing or
			// identical formatting, since "3" and "03" differ as strings.
			return data["btn_correct_no"];
		}
		set {
			data["btn_correct_no"] = value ;
		}
	}
	
	/// <summary>
	/// ボタン数
	/// </summary>
	public string BtnNum {
		get {
			// BtnNum is text. Accessors exist for all fifteen slots no matter what count it holds,
			// so the caller must ignore slots above the parsed number.
			return data["btn_num"];
		}
		set {
			data["btn_num"] = value ;
		}
	}
	
	/// <summary>
	/// ボタン1画像
	/// </summary>
	public string Btn1Img {
		get {
			// Each button N uses the keys btnN_img, btnN_size, btnN_pos_x and btnN_pos_y. A
			// further button would need four new properties that follow the same pattern.
			return data["btn1_img"];
		}
		set {
			data["btn1_img"] = value ;
		}
	}
	
	/// <summary>
	/// ボタン1サイズ
	/// </summary>
	public string Btn1Size {
		get {
			// Size is returned as text; its format and units are left to the code that lays out
			// the button.
			return data["btn1_size"];
		}
		set {
			data["btn1_size"] = value ;
		}
	}
	
	/// <summary>
	/// ボタン1X
	/// </summary>
	public string Btn1PosX {
		get {
			// PosX and PosY are separate strings, and both must be parsed before a position can be
			// built.
			return data["btn1_pos_x"];
		}
		set {
			data["btn1_pos_x"] = value ;
		}
	}
	
	/// <summary>
	/// ボタン1Y
	/// </summary>
	public string Btn1PosY {
		get {
			// A missing coordinate is not defaulted to zero here; the caller sees whatever data
			// returns for the key.
			return data["btn1_pos_y"];
		}
		set {
			data["btn1_pos_y"] = value ;
		}
	}
	
	/// <summary>
	/// ボタン2画像
	/// </summary>
	public string Btn2Img {
		get {
			return data["btn2_img"];
		}
		set {
			data["btn2_img"] = value ;
		}
	}
	
	/// <summary>
	/// ボタン2サイズ
	/// </summary>
	public string Btn2Size {
		get {
			return data["btn2_size"];
		}
		set {
			data["btn2_size"] = value ;
		}
	}
	
	/// <summary>
	/// ボタン2X
	/// </summary>
	public string Btn2PosX {
		get {
			return data["btn2_pos_x"];
		}
		set {
			data["btn2_pos_x"] = value ;
		}
	}
	
	/// <summary>
	/// ボタン2Y
	/// </summary>
	public string Btn2PosY {
		get {
			return data["btn2_pos_y"];
		}
		set {
			data["btn2_pos_y"] = value ;
		}
	}
	
	/// <summary>
	/// ボタン3画像
	/// </summary>
	public string Btn3Img {
		get {
			return data["btn3_img"];
		}
		set {
			data["btn3_img"] = value ;
		}
	}
	
	/// <summary>
	/// ボタン3サイズ
	/// </summary>
	public string Btn3Size {
		get {
			return data["btn3_size"];
		}
		set {
			data["btn3_size"] = value ;
		}
	}
	
	/// <summary>
	/// ボタン3X
	/// </summary>
	public string Btn3PosX {
		get {
			return data["btn3_pos_x"];
		}
		set {
			data["btn3_pos_x"] = value ;
		}
	}
	
	/// <summary>
	/// ボタン3Y
	/// </summary>
	public string Btn3PosY {
		get {
			return data["btn3_pos_y"];
		}
		set {
			data["btn3_pos_y"] = value ;
		}
	}
	
	/// <summary>
	/// ボタン4画像
	/// </summary>
	public string Btn4Img {
		get {
			return data["btn4_img"];
		}
		set {
			data["btn4_img"] = value ;
		}
	}
	
	/// <summary>
	/// ボタン4サイズ
	/// </summary>
	public string Btn4Size {
		get {
			return data["btn4_size"];
		}
		set {
			data["btn4_size"] = value ;
		}
	}
	
	/// <summary>
	/// ボタン4X
	/// </summary>
	public string Btn4PosX {
		get {
			return data["btn4_pos_x"];
		}
		set {
			data["btn4_pos_x"] = value ;
		}
	}
	
	/// <summary>
	/// ボタン4Y
	/// </summary>
	public string Btn4PosY {
		get {
			return data["btn4_pos_y"];
		}
		set {
			data["btn4_pos_y"] = value ;
		}
	}
	
	/// <summary>
	/// ボタン5画像
	/// </summary>
	public string Btn5Img {
		get {
			return data["btn5_img"];
		}
		set {
			data["btn5_img"] = value ;
		}
	}
	
	/// <summary>
	/// ボタン5サイズ
	/// </summary>
	public string Btn5Size {
		get {
			return data["btn5_size"];
		}
		set {
			data["btn5_size"] = value ;
		}
	}
	
	/// <summary>
	/// ボタン5X
	/// </summary>
	public string Btn5PosX {
		get {
			return data["btn5_pos_x"];
		}
		set {
			data["btn5_pos_x"] = value ;
		}
	}
	
	/// <summary>
	/// ボタン5Y
	/// </summary>
	public string Btn5PosY {
		get {
			return data["btn5_pos_y"];
		}
		set {
			data["btn5_pos_y"] = value ;
		}
	}
	
	/// <summary>
	/// ボタン6画像
	/// </summary>
	public string Btn6Img {
		get {
			return data["btn6_img"];
		}
		set {
			data["btn6_img"] = value ;
		}
	}
	
	/// <summary>
	/// ボタン6サイズ
	/// </summary>
	public string Btn6Size {
		get {
			return data["btn6_size"];
		}
		set {
			data["btn6_size"] = value ;
		}
	}
	
	/// <summary>
	/// ボタン6X
	/// </summary>
	public string Btn6PosX {
		get {
			return data["btn6_pos_x"];
		}
		set {
			data["btn6_pos_x"] = value ;
		}
	}
	
	/// <summary>
	/// ボタン6Y
	/// </summary>
	public string Btn6PosY {
		get {
			return data["btn6_pos_y"];
		}
		set {
			data["btn6_pos_y"] = value ;
		}
	}
	
	/// <summary>
	/// ボタン7画像
	/// </summary>
	public string Btn7Img {
		get {
			return data["btn7_img"];
		}
		set {
			data["btn7_img"] = value ;
		}
	}
	
	/// <summary>
	/// ボタン7サイズ
	/// </summary>
	public string Btn7Size {
		get {
			return data["btn7_size"];
		}
		set {
			data["btn7_size"] = value ;
		}
	}
	
	/// <summary>
	/// ボタン7X
	/// </summary>
	public string Btn7PosX {
		get {
			return data["btn7_pos_x"];
		}
		set {
			data["btn7_pos_x"] = value ;
		}
	}
	
	/// <summary>
	/// ボタン7Y
	/// </summary>
	public string Btn7PosY {
		get {
			return data["btn7_pos_y"];
		}
		set {
			data["btn7_pos_y"] = value ;
		}
	}
	
	/// <summary>
	/// ボタン8画像
	/// </summary>
	public string Btn8Img {
		get {
			return data["btn8_img"];
		}
		set {
			data["btn8_img"] = value ;
		}
	}
	
	/// <summary>
	/// ボタン8サイズ
	/// </summary>
	public string Btn8Size {
		get {
			return data["btn8_size"];
		}
		set {
			data["btn8_size"] = value ;
		}
	}
	
	/// <summary>
	/// ボタン8X
	/// </summary>
	public string Btn8PosX {
		get {
			return data["btn8_pos_x"];
		}
		set {
			data["btn8_pos_x"] = value ;
		}
	}
	
	/// <summary>
	/// ボタン8Y
	/// </summary>
	public string Btn8PosY {
		get {
			return data["btn8_pos_y"];
		}
		set {
			data["btn8_pos_y"] = value ;
		}
	}
	
	/// <summary>
	/// ボタン9画像
	/// </summary>
	public string Btn9Img {
		get {
			return data["btn9_img"];
		}
		set {
			data["btn9_img"] = value ;
		}
	}
	
	/// <summary>
	/// ボタン9サイズ
	/// </summary>
	public string Btn9Size {
		get {
			return data["btn9_size"];
		}
		set {
			data["btn9_size"] = value ;
		}
	}
	
	/// <summary>
	/// ボタン9X
	/// </summary>
	public string Btn9PosX {
		get {
			return data["btn9_pos_x"];
		}
		set {
			data["btn9_pos_x"] = value ;
		}
	}
	
	/// <summary>
	/// ボタン9Y
	/// </summary>
	public string Btn9PosY {
		get {
			return data["btn9_pos_y"];
		}
		set {
			data["btn9_pos_y"] = value ;
		}
	}
	
	/// <summary>
	/// ボタン10画像
	/// </summary>
	public string Btn10Img {
		get {
			// Two-digit slots keep the same key pattern without zero padding (btn10_img), so in
			// string order btn10 sorts before btn2.
			return data["btn10_img"];
		}
		set {
			data["btn10_img"] = value ;
		}
	}
	
	/// <summary>
	/// ボタン10サイズ
	/// </summary>
	public string Btn10Size {
		get {
			return data["btn10_size"];
		}
		set {
			data["btn10_size"] = value ;
		}
	}
	
	/// <summary>
	/// ボタン10X
	/// </summary>
	public string Btn10PosX {
		get {
			return data["btn10_pos_x"];
		}
		set {
			data["btn10_pos_x"] = value ;
		}
	}
	
	/// <summary>
	/// ボタン10Y
	/// </summary>
	public string Btn10PosY {
		get {
			return data["btn10_pos_y"];
		}
		set {
			data["btn10_pos_y"] = value ;
		}
	}
	
	/// <summary>
	/// ボタン11画像
	/// </summary>
	public string Btn11Img {
		get {
			return data["btn11_img"];
		}
		set {
			data["btn11_img"] = value ;
		}
	}
	
	/// <summary>
	/// ボタン11サイズ
	/// </summary>
	public string Btn11Size {
		get {
			return data["btn11_size"];
		}
		set {
			data["btn11_size"] = value ;
		}
	}
	
	/// <summary>
	/// ボタン11X
	/// </summary>
	public string Btn11PosX {
		get {
			return data["btn11_pos_x"];
		}
		set {
			data["btn11_pos_x"] = value ;
		}
	}
	
	/// <summary>
	/// ボタン11Y
	/// </summary>
	public string Btn11PosY {
		get {
			return data["btn11_pos_y"];
		}
		set {
			data["btn11_pos_y"] = value ;
		}
	}
	
	/// <summary>
	/// ボタン12画像
	/// </summary>
	public string Btn12Img {
		get {
			return data["btn12_img"];
		}
		set {
			data["btn12_img"] = value ;
		}
	}
	
	/// <summary>
	/// ボタン12サイズ
	/// </summary>
	public string Btn12Size {
		get {
			return data["btn12_size"];
		}
		set {
			data["btn12_size"] = value ;
		}
	}
	
	/// <summary>
	/// ボタン12X
	/// </summary>
	public string Btn12PosX {
		get {
			return data["btn12_pos_x"];
		}
		set {
			data["btn12_pos_x"] = value ;
		}
	}
	
	/// <summary>
	/// ボタン12Y
	/// </summary>
	public string Btn12PosY {
		get {
			return data["btn12_pos_y"];
		}
		set {
			data["btn12_pos_y"] = value ;
		}
	}
	
	/// <summary>
	/// ボタン13画像
	/// </summary>
	public string Btn13Img {
		get {
			return data["btn13_img"];
		}
		set {
			data["btn13_img"] = value ;
		}
	}
	
	/// <summary>
	/// ボタン13サイズ
	/// </summary>
	public string Btn13Size {
		get {
			return data["btn13_size"];
		}
		set {
			data["btn13_size"] = value ;
		}
	}
	
	/// <summary>
	/// ボタン13X
	/// </summary>
	public string Btn13PosX {
		get {
			return data["btn13_pos_x"];
		}
		set {
			data["btn13_pos_x"] = value ;
		}
	}
	
	/// <summary>
	/// ボタン13Y
	/// </summary>
	public string Btn13PosY {
		get {
			return data["btn13_pos_y"];
		}
		set {
			data["btn13_pos_y"] = value ;
		}
	}
	
	/// <summary>
	/// ボタン14画像
	/// </summary>
	public string Btn14Img {
		get {
			return data["btn14_img"];
		}
		set {
			data["btn14_img"] = value ;
		}
	}
	
	/// <summary>
	/// ボタン14サイズ
	/// </summary>
	public string Btn14Size {
		get {
			return data["btn14_size"];
		}
		set {
			data["btn14_size"] = value ;
		}
	}
	
	/// <summary>
	/// ボタン14X
	/// </summary>
	public string Btn14PosX {
		get {
			return data["btn14_pos_x"];
		}
		set {
			data["btn14_pos_x"] = value ;
		}
	}
	
	/// <summary>
	/// ボタン14Y
	/// </summary>
	public string Btn14PosY {
		get {
			return data["btn14_pos_y"];
		}
		set {
			data["btn14_pos_y"] = value ;
		}
	}
	
	/// <summary>
	/// ボタン15画像
	/// </summary>
	public string Btn15Img {
		get {
			// Button 15 is the last slot; a BtnNum above 15 has no matching accessors.
			return data["btn15_img"];
		}
		set {
			data["btn15_img"] = value ;
		}
	}
	
	/// <summary>
	/// ボタン15サイズ
	/// </summary>
	public string Btn15Size {
		get {
			return data["btn15_size"];
		}
		set {
			data["btn15_size"] = value ;
		}
	}
	
	/// <summary>
	/// ボタン15X
	/// </summary>
	public string Btn15PosX {
		get {
			return data["btn15_pos_x"];
		}
		set {
			data["btn15_pos_x"] = value ;
		}
	}
	
	/// <summary>
	/// ボタン15Y
	/// </summary>
	public string Btn15PosY {
		get {
			return data["btn15_pos_y"];
		}
		set {
			data["btn15_pos_y"] = value ;
		}
	}
}
