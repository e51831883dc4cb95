/*
 * Wraps one bottle drop point row. The area fields are strings, while X and Y convert the pos_x
 * and pos_y columns to float.
 */
using UnityEngine;

public class MasterBottleDropPoint : MasterData {
	public MasterBottleDropPoint(){
	}

	public string Area{
		get{
			return data["area"];
		}
		set{
			data["area"] = value;
		}
	}

	public string AreaNo{
		get{
			return data["area_no"];
		}
		set{
			data["area_no"] = value;
		}
	}

	public string Partition{
		get{
			return data["partition"];
		}
		set{
			data["partition"] = value;
		}
	}

	/// <summary>
	/// float.Parse runs on every read and uses the current culture, as does ToString in the setter.
	/// A non-numeric value throws FormatException on read.
	/// </summary>
	public float X{
		get{
			return float.Parse(data["pos_x"]);
		}
		set{
			data["pos_x"] = value.ToString();
		}
	}
	public float Y{
		get{
			return float.Parse(data["pos_y"]);
		}
		set{
			data["pos_y"] = value.ToString();
		}
	}
}
