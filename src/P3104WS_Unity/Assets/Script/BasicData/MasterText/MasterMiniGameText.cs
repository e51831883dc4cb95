/*
 * Typed accessors for one mini-game text row in the inherited data table: a text ID, a page
 * number, four question texts, a hint, a correct-answer text and fifteen button labels. Every
 * property reads and writes the string under its own snake_case key, with no conversion in either
 * direction.
 */
using UnityEngine;

public class MasterMiniGameText : MasterData {

	public MasterMiniGameText()
	{
	}
	
	/// <summary>
	/// Unlike most text rows here, the row key is text_id rather than id.
	/// </summary>
	public string TextId
	{
		get { return this.data["text_id"]; }
		set { this.data["text_id"] = value; }
	}

	/// <summary>
	/// The page number is stored and returned as a string and is not parsed here.
	/// </summary>
	public string PageNum
	{
		get { return this.data["page_num"]; }
		set { this.data["page_num"] = value; }
	}

	/// <summary>
	/// Questions 1 to 4 map to the keys question1_text through question4_text, one property each,
	/// with no array form.
	/// </summary>
	public string Question1Text
	{
		get { return this.data["question1_text"]; }
		set { this.data["question1_text"] = value; }
	}

	public string Question2Text
	{
		get { return this.data["question2_text"]; }
		set { this.data["question2_text"] = value; }
	}

	public string Question3Text
	{
		get { return this.data["question3_text"]; }
		set { this.data["question3_text"] = value; }
	}

	public string Question4Text
	{
		get { return this.data["question4_text"]; }
		set { this.data["question4_text"] = value; }
	}

	/// <summary>
	/// The hint and the correct-answer text are separate keys, so each can be changed on its own.
	/// </summary>
	public string HintText
	{
		get { return this.data["hint_text"]; }
		set { this.data["hint_text"] = value; }
	}

	public string CorrectText
	{
		get { return this.data["correct_text"]; }
		set { this.data["correct_text"] = value; }
	}

	/// <summary>
	/// Button labels 1 to 15 follow the key pattern btnN_text; another button would need its own
	/// property with the next key in that pattern.
	/// </summary>
	public string Btn1Text
	{
		get { return this.data["btn1_text"]; }
		set { this.data["btn1_text"] = value; }
	}
	
	public string Btn2Text
	{
		get { return this.data["btn2_text"]; }
		set { this.data["btn2_text"] = value; }
	}
	
	public string Btn3Text
	{
		get { return this.data["btn3_text"]; }
		set { this.data["btn3_text"] = value; }
	}

	public string Btn4Text
	{
		get { return this.data["btn4_text"]; }
		set { this.data["btn4_text"] = value; }
	}

	public string Btn5Text
	{
		get { return this.data["btn5_text"]; }
		set { this.data["btn5_text"] = value; }
	}
	
	public string Btn6Text
	{
		get { return this.data["btn6_text"]; }
		set { this.data["btn6_text"] = value; }
	}
	
	public string Btn7Text
	{
		get { return this.data["btn7_text"]; }
		set { this.data["btn7_text"] = value; }
	}

	public string Btn8Text
	{
		get { return this.data["btn8_text"]; }
		set { this.data["btn8_text"] = value; }
	}

	public string Btn9Text
	{
		get { return this.data["btn9_text"]; }
		set { this.data["btn9_text"] = value; }
	}
	
	public string Btn10Text
	{
		get { return this.data["btn10_text"]; }
		set { this.data["btn10_text"] = value; }
	}
	
	public string Btn11Text
	{
		get { return this.data["btn11_text"]; }
		set { this.data["btn11_text"] = value; }
	}

	public string Btn12Text
	{
		get { return this.data["btn12_text"]; }
		set { this.data["btn12_text"] = value; }
	}

	public string Btn13Text
	{
		get { return this.data["btn13_text"]; }
		set { this.data["btn13_text"] = value; }
	}
	
	public string Btn14Text
	{
		get { return this.data["btn14_text"]; }
		set { this.data["btn14_text"] = value; }
	}
	
	public string Btn15Text
	{
		get { return this.data["btn15_text"]; }
		set { this.data["btn15_text"] = value; }
	}
}
