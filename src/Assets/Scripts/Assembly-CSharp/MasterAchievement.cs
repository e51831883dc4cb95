/*
 * Wraps one achievement master row. Each property reads or writes the string stored in the
 * inherited data map under a fixed column key, with no parsing or checks.
 */
using UnityEngine;

public class MasterAchievement : MasterData{
	public MasterAchievement(){
	}
	public string Id{
		get{
			return data["id"];
		}
		set{
			data["id"] = value;
		}
	}

	public string CharId{
		get{
			return data["char_id"];
		}
		set{
			data["char_id"] = value;
		}
	}

	public string ActionId{
		get{
			return data["action_id"];
		}
		set{
			data["action_id"] = value;
		}
	}

	/// <summary>
	/// Condition, Orb and Text properties sharing a number form one set, and there are three
	/// numbered sets.
	/// </summary>
	public string Condition1{
		get{
			return data["condition1"];
		}
		set{
			data["condition1"] = value;
		}
	}

	public string Orb1{
		get{
			return data["orb1"];
		}
		set{
			data["orb1"] = value;
		}
	}

	/// <summary>
	/// Text1 to Text4 read the text_id1 to text_id4 columns, while the condition and orb columns
	/// stop at 3.
	/// </summary>
	public string Text1{
		get{
			return data["text_id1"];
		}
		set{
			data["text_id1"] = value;
		}
	}

	public string Condition2{
		get{
			return data["condition2"];
		}
		set{
			data["condition2"] = value;
		}
	}

	public string Orb2{
		get{
			return data["orb2"];
		}
		set{
			data["orb2"] = value;
		}
	}

	public string Text2{
		get{
			return data["text_id2"];
		}
		set{
			data["text_id2"] = value;
		}
	}

	public string Condition3{
		get{
			return data["condition3"];
		}
		set{
			data["condition3"] = value;
		}
	}

	public string Orb3{
		get{
			return data["orb3"];
		}
		set{
			data["orb3"] = value;
		}
	}

	public string Text3{
		get{
			return data["text_id3"];
		}
		set{
			data["text_id3"] = value;
		}
	}

	public string Text4{
		get{
			return data["text_id4"];
		}
		set{
			data["text_id4"] = value;
		}
	}
	/// <summary>
	/// Read-only; the value always comes from the pro_android_id column, whatever platform is
	/// running.
	/// </summary>
	public string GamePlatformAcheivementId{
		get{
			return data["pro_android_id"];
		}
	}
}
