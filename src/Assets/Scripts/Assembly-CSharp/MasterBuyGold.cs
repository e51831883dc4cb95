/*
 * Wraps one gold purchase row, exposing the gold, orb and image name columns of the inherited data
 * map as string properties.
 */
using UnityEngine;

public class MasterBuyGold: MasterData {
	public MasterBuyGold(){
	}
	
	public string Gold{
		get{
			return data["gold"];
		}
		set{
			data["gold"] = value;
		}
	}

	public string Orb{
		get{
			return data["orb"];
		}
		set{
			data["orb"] = value;
		}
	}

	public string ImgName{
		get{
			return data["img_name"];
		}
		set{
			data["img_name"] = value;
		}
	}
}
