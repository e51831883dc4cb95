/*
 * Wraps one lottery row. Probability parses the rate column as a float on each read and writes it
 * back with ToString.
 */
using UnityEngine;

public class MasterBottleLetterLottery : MasterData {
	public MasterBottleLetterLottery(){
	}

	public string ID{
		get{
			return data["id"];
		}
		set{
			data["id"] = value;
		}
	}

	public float Probability{
		get{
			return float.Parse(data["rate"]);
		}
		set{
			data["rate"] = value.ToString();
		}
	}
}
