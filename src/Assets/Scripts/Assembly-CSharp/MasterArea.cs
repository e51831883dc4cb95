/*
 * Wraps one area master row, exposing each column of the inherited data map as a string property
 * keyed by its column name.
 */
using UnityEngine;

public class MasterArea : MasterData{
	public MasterArea(){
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

	/// <summary>
	/// The open and max area values are kept as text; no parsing happens here.
	/// </summary>
	public string LeftOpenArea{
		get{
			return data["left_open_area"];
		}
		set{
			data["left_open_area"] = value;
		}
	}

	public string RightOpenArea{
		get{
			return data["right_open_area"];
		}
		set{
			data["right_open_area"] = value;
		}
	}

	public string LeftMaxArea{
		get{
			return data["left_max_area"];
		}
		set{
			data["left_max_area"] = value;
		}
	}

	public string RightMaxArea{
		get{
			return data["right_max_area"];
		}
		set{
			data["right_max_area"] = value;
		}
	}

	/// <summary>
	/// The Y position values are strings too, so callers must parse them before use.
	/// </summary>
	public string GroundObjectPosY{
		get{
			return data["ground_object_pos_y"];
		}
		set{
			data["ground_object_pos_y"] = value;
		}
	}

	public string GroundPartitionPosY{
		get{
			return data["ground_partition_pos_y"];
		}
		set{
			data["ground_partition_pos_y"] = value;
		}
	}

	public string ExtendMarkPosY{
		get{
			return data["extend_mark_pos_y"];
		}
		set{
			data["extend_mark_pos_y"] = value;
		}
	}

	/// <summary>
	/// Holds area names joined by ':'; FriendDataCenter.CreateDummyData splits this value into the
	/// stage's no-edit list.
	/// </summary>
	public string NoEditArea{
		get{
			return data["no_edit_area"];
		}
		set{
			data["no_edit_area"] = value;
		}
	}
}
