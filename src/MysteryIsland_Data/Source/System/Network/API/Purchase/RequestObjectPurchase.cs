/*
 * Purchase shapes: the request sends product, sell id, price, data and signature as strings on the
 * session-hashed base, and the response returns user load data.
 */
using UnityEngine;

[System.Serializable]
public class RequestObjectPurchase : RequestObject {
	public	string		product_id;
	public	string		sell_id;
	public	string		price;
	public	string		data;
	public	string		signature;
}

[System.Serializable]
public class ResponseObjectPurchase : ResponseObject
{
	public ResponseObjectUserLoadData data;
}

[System.Serializable]
public class RequestObjectPurchaseAmount : RequestObject {

}

[System.Serializable]
public class ResponseObjectPurchaseAmountData
{
	public string price;
}

[System.Serializable]
public class ResponseObjectPurchaseAmount : ResponseObject
{
	public ResponseObjectPurchaseAmountData data;
}
