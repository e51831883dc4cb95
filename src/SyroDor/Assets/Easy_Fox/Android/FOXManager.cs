using UnityEngine;

public class FOXManager  {
	const int IOS_CHARGE = 5895;
	const int IOS_QUEST_CLEAR = 5896;
	const int ANDROID_CHARGES = 5897;
	const int ANDROID_QUEST_CLEAR = 5898;

	//遷移元URL　今回はdefaultを使用してる。
	private const string URL = "default";

	//Foxを使うために初期化する
	public static void Initialize(GameObject ListnerObject)
	{
		Debug.Log("FOXManager::Initilaize()\n------------------------------------");
		FoxPlugin.sendStartSession();
		Debug.Log("------------------------------------\nFoxPlugin.sendConversion : " + URL);
		FoxPlugin.sendConversion(URL);
		Debug.Log("------------------------------------\nFoxPlugin.setListenerGameObject : " + ListnerObject.name);
		FoxPlugin.setListenerGameObject(ListnerObject.name);
		Debug.Log("------------------------------------\nFoxPlugin.checkVersionWithDelegate");
		FoxPlugin.checkVersionWithDelegate();
		Debug.Log("------------------------------------\nFOXManager::Initilaize End");

	}

	public enum FoxLTV
	{
		CHARGES = 0, 
		QUEST_CLEAR = 1,

	}

	public static void LTV(FoxLTV _ltv)
	{
		Debug.Log("FOXManager::LTV() : " + _ltv);
		int ltv_num = 0;
#if UNITY_IPHONE
		switch(_ltv) {
		case FoxLTV.CHARGES:
			ltv_num = IOS_CHARGE;
			break;
		case FoxLTV.QUEST_CLEAR:
			ltv_num = IOS_QUEST_CLEAR;
			break;
		
		}
#elif UNITY_ANDROID
		Debug.Log("FoxManager Android");
		switch (_ltv)
		{
			case FoxLTV.CHARGES:
				ltv_num = ANDROID_CHARGES;
				break;
			case FoxLTV.QUEST_CLEAR:
				ltv_num = ANDROID_QUEST_CLEAR;
				break;

		}
#endif

		FoxPlugin.sendLtv(ltv_num);


	}

	/// <summary>
	/// イベント課金の送信
	/// </summary>
	/// <param name="item_id">課金コードを引数として渡す(今回各pf共通のもの)</param>
	/// <param name="unitPrice">価格を渡す</param>
	/// <param name="quantity">数を渡す(なくてもいいのであれば1を渡しとけば)</param>
	/// <param name="currencyCode">通貨を渡す(日本の場合は)JPY</param>
	public static void EventPurchase(int item_id , int unitPrice, int quantity, string currencyCode)
	{
		Debug.Log("FOXManager::EventPurchase() : ");
		FoxPlugin.addParameter("_sku", item_id.ToString());
		FoxPlugin.addParameter("_price", unitPrice.ToString());
		LTV(FoxLTV.CHARGES);
		FoxPlugin.sendEventPurchase("Puchar", "Orb", null, null, null, "Orb", unitPrice, quantity, currencyCode);

	}

	public static void didLoadVersion(string resulte)
	{
		Debug.Log("FOXManager::didLoadVersion() : " + resulte);

		Debug.Log(resulte);
	}


	
		public static void OnApplicationPauseFox( bool pauseStatus ){
		if(!pauseStatus){
			FoxPlugin.sendStartSession();
		}
	}

}
