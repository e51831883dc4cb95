/*
 * Wraps one character master row; every property reads or writes a string column of the inherited
 * data map, with no conversion.
 */
using UnityEngine;

public class MasterChara : MasterData{
	public MasterChara(){
	}
	public string Id{
		get{
			return data["id"];
		}
		set{
			data["id"] = value;
		}
	}

	public string Name{
		get{
			return data["name"];
		}
		set{
			data["name"] = value;
		}
	}

	public string BalloonPosY{
		get{
			return data["balloon_pos_y"];
		}
		set{
			data["balloon_pos_y"] = value;
		}
	}

	/// <summary>
	/// The picture book flag stays text, so callers compare it themselves.
	/// </summary>
	public string IsPictureBookDisp{
		get{
			return data["is_picture_book_disp"];
		}
		set{
			data["is_picture_book_disp"] = value;
		}
	}

	/// <summary>
	/// Detail reads the unnumbered detail column, which is separate from detail_1 to detail_5.
	/// </summary>
	public string Detail{
		get{
			return data["detail"];
		}
		set{
			data["detail"] = value;
		}
	}
	
	public string Detail1{
		get{
			return data["detail_1"];
		}
		set{
			data["detail_1"] = value;
		}
	}


	/// <summary>
	/// Friend columns run from friend_2 to friend_5, each sitting beside the detail column with the
	/// same number.
	/// </summary>
	public string Friend2{
		get{
			return data["friend_2"];
		}
		set{
			data["friend_2"] = value;
		}
	}

	public string Detail2{
		get{
			return data["detail_2"];
		}
		set{
			data["detail_2"] = value;
		}
	}

	public string Friend3{
		get{
			return data["friend_3"];
		}
		set{
			data["friend_3"] = value;
		}
	}

	public string Detail3{
		get{
			return data["detail_3"];
		}
		set{
			data["detail_3"] = value;
		}
	}

	public string Friend4{
		get{
			return data["friend_4"];
		}
		set{
			data["friend_4"] = value;
		}
	}

	public string Detail4{
		get{
			return data["detail_4"];
		}
		set{
			data["detail_4"] = value;
		}
	}

	public string Friend5{
		get{
			return data["friend_5"];
		}
		set{
			data["friend_5"] = value;
		}
	}

	public string Detail5{
		get{
			return data["detail_5"];
		}
		set{
			data["detail_5"] = value;
		}
	}
}
