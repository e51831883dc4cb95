/// <summary>
/// ショップ売却制限マスター
/// </summary>
public class MasterShopSellLimit : MasterData{

	/// <summary>
	/// アイテムID
	/// </summary>
	public string Id{
		set{data["id"] = value;}
		get{return data["id"];}
	}

	/// <summary>
	/// 解放レベル
	/// </summary>
	public string Lv{
		set{data["lv"] = value;}
		get{return data["lv"];}
	}

	/// <summary>
	/// Kept as text like Id and Lv; no numeric check is made here.
	/// </summary>
	public string Limit{
		set{data["limit"] = value;}
		get{return data["limit"];}
	}
}
