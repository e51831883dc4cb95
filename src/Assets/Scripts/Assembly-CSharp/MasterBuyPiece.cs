/*
 * Wraps one piece purchase row, exposing the piece, orb and image name columns of the inherited
 * data map as strings.
 */
using UnityEngine;

public class MasterBuyPiece : MasterData {
	public MasterBuyPiece(){
	}
	
	public string Piece{
		get{
			return data["piece"];
		}
		set{
			data["piece"] = value;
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
