/*
 * Wraps one bottle reward row. Num and Probability parse the num and rate columns on each read, so
 * a non-numeric entry throws at that read.
 */
using UnityEngine;

public class MasterBottleReward : MasterData {
	public MasterBottleReward(){
	}

	public string ItemID{
		get{
			return data["item_id"];
		}
		set{
			data["item_id"] = value;
		}
	}

	public int Num{
		get{
			return int.Parse(data["num"]);
		}
		set{
			data["num"] = value.ToString();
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
