using UnityEngine;
using Pathfinding.Serialization.JsonFx;
using System.Collections.Generic;

[JsonOptIn]
public class MarketData{

	/// <summary>
	/// A new market always has ten store slots and ten street slots, all EMPTY.
	/// </summary>
	public MarketData()
	{
		marketStoreData = new List<MarketStoreData>();
		marketStreetData = new List<MarketStreetData>();
		for(int i = 0; i < 10; i++)
		{
			marketStoreData.Add(new MarketStoreData());
		}
		for(int i = 0; i < 10; i++)
		{
			marketStreetData.Add(new MarketStreetData());
		}
	}

	/// <summary> ショップ</summary>
	[JsonMember] List<MarketStoreData> _a;
	
	/// <summary> ストリート</summary>
	[JsonMember] List<MarketStreetData> _s;
	
	/// <summary> 市場の次回更新時刻</summary>
	[JsonMember] string _d;

	/// <summary>
	/// Both the _a field and this property carry [JsonMember]; _s and _d are saved through their
	/// fields only.
	/// </summary>
	[JsonMember]
	private List<MarketStoreData> marketStoreData { get { return _a; } set { _a = value; } }

	private List<MarketStreetData> marketStreetData { get { return _s; } set { _s = value; } }

	/// <summary>
	/// The next reset time is kept as a string and not parsed here.
	/// </summary>
	private string nextMarketResetTime { get { return _d; } set { _d = value; } }

	public List<MarketStoreData> GetMarketStoreData()
	{
		return marketStoreData;
	}
	
	public List<MarketStreetData> GetMarketStreetData()
	{
		return marketStreetData;
	}

	public string NextMarketResetTime
	{
		get { return nextMarketResetTime; }
		set { nextMarketResetTime = value; }
	}
}

[JsonOptIn]
public class MarketStoreData{
	public MarketStoreData() {
		itemStatus = CommonConst.MarketItemStatus.EMPTY;
		itemId = null;
		count = 0;
		gold = 0;
	}
	/// <summary>
	/// アイテムを設定する
	/// </summary>
	/// <param name="itemId">アイテムID</param>
	/// <param name="count">アイテム数</param>
	/// <param name="gold">ゴールド</param>
	public void SetData(string itemId, int count, int gold)
	{
		// Overwrites any slot state, including BUY, and marks it SELL.
		itemStatus = CommonConst.MarketItemStatus.SELL;
		this.itemId = itemId;
		this.count = count;
		this.gold = gold;
	}
	/// <summary>
	/// Clears item, count and gold but leaves the slot in BUY rather than EMPTY.
	/// </summary>
	public void BuyItem()
	{
		itemStatus = CommonConst.MarketItemStatus.BUY;
		itemId = null;
		count = 0;
		gold = 0;
	}
	
	/// <summary> AvailableAction</summary>
	[JsonMember] CommonConst.MarketItemStatus itemStatus;
	
	/// <summary> アイテムID</summary>
	[JsonMember] string itemId;
	
	/// <summary> 個数</summary>
	[JsonMember] int count;
	
	/// <summary> 指定Gold</summary>
	[JsonMember] int gold;

	/// <summary>
	/// ItemStatus
	/// </summary>
	/// <value>The item status.</value>
	public CommonConst.MarketItemStatus ItemStatus {
		get { return itemStatus; }
	}

	/// <summary>
	/// ItemID
	/// </summary>
	public string ItemId {
		get { return itemId; }
	}
	
	/// <summary>
	/// Count
	/// </summary>
	/// <value>The count.</value>
	public int Count {
		get { return count; }
	}

	/// <summary>
	/// Gold
	/// </summary>
	/// <value>The gold.</value>
	public int Gold {
		get { return gold; }
		// Gold is the only field settable from outside; status, item and count change only through
		// SetData and BuyItem.
		set{ gold = value; }
	}
}

[JsonOptIn]
public class MarketStreetData{
	/// <summary>
	/// Buyer NPC ID and buy time are not set here, so they start as null and 0.
	/// </summary>
	public MarketStreetData() {
		itemStatus = CommonConst.MarketItemStatus.EMPTY;
		itemId = null;
		count = 0;
		gold = 0;
		isFavorite = false;
		heartRate = 0;
		heartValue = 0;
		pieceRate = 0;
	}
	/// <summary>
	/// アイテムを設定する
	/// </summary>
	/// <param name="itemId">アイテムID</param>
	/// <param name="count">アイテム数</param>
	/// <param name="gold">ゴールド</param>
	public void SetData(string itemId, int count, int gold)
	{
		itemStatus = CommonConst.MarketItemStatus.SELL;
		this.itemId = itemId;
		this.count = count;
		this.gold = gold;
	}
	/// <summary>
	/// Records which NPC buys and its wait time; the item status is not changed.
	/// </summary>
	public void SetBuyNpcData(string npcId, int time, bool isFavorite)
	{
		buyNpcId = npcId;
		buyTime = time;
		this.isFavorite = isFavorite;
	}
	/// <summary>
	/// Rates and amounts are stored as given, with no range check.
	/// </summary>
	public void SetEventData(int friendPointRate, int friendPoint, int pieceRate)
	{
		heartRate = friendPointRate;
		heartValue = friendPoint;
		this.pieceRate = pieceRate;
	}
	/// <summary>
	/// Only flips the status to BUY; item, count and gold remain until GetItem clears them and
	/// returns the slot to EMPTY.
	/// </summary>
	public void BuyItem()
	{
		itemStatus = CommonConst.MarketItemStatus.BUY;
	}
	public void GetItem()
	{
		itemStatus = CommonConst.MarketItemStatus.EMPTY;
		itemId = null;
		count = 0;
		gold = 0;
	}
	
	/// <summary> AvailableAction</summary>
	[JsonMember] CommonConst.MarketItemStatus itemStatus;
	
	/// <summary> バイヤーNPCID</summary>
	[JsonMember] string buyNpcId;
	
	/// <summary> バイヤーNPCの購入待ち時間</summary>
	[JsonMember] int buyTime;
	
	/// <summary> アイテムID</summary>
	[JsonMember] string itemId;
	
	/// <summary> 個数</summary>
	[JsonMember] int count;
	
	/// <summary> 指定Gold</summary>
	[JsonMember] int gold;

	/// <summary> お気に入りかどうか</summary>
	[JsonMember] bool isFavorite;

	/// <summary> ハート倍率</summary>
	[JsonMember] int heartRate;
	
	/// <summary> ハート量</summary>
	[JsonMember] int heartValue;
	
	/// <summary> ピース倍率</summary>
	[JsonMember] int pieceRate;

	/// <summary>
	/// ItemStatus
	/// </summary>
	/// <value>The item status.</value>
	public CommonConst.MarketItemStatus ItemStatus {
		get { return itemStatus; }
	}
	
	/// <summary>
	/// NpcID
	/// </summary>
	public string BuyNpcId {
		get { return buyNpcId; }
	}

	/// <summary>
	/// Time
	/// </summary>
	public int BuyTime {
		get { return buyTime; }
	}

	/// <summary>
	/// ItemID
	/// </summary>
	public string ItemId {
		get { return itemId; }
	}
	
	/// <summary>
	/// Count
	/// </summary>
	/// <value>The count.</value>
	public int Count {
		get { return count; }
	}
	
	/// <summary>
	/// Gold
	/// </summary>
	/// <value>The gold.</value>
	public int Gold {
		get { return gold; }
	}

	/// <summary>
	/// お気に入りかどうか
	/// </summary>
	/// <value><c>true</c> if this instance is favorite; otherwise, <c>false</c>.</value>
	public bool IsFavorite {
		get { return isFavorite; }
	}

	/// <summary>
	/// ハート倍率
	/// </summary>
	/// <value>The heart rate.</value>
	public int HeartRate {
		get { return heartRate; }
	}
	
	/// <summary>
	/// ハート量
	/// </summary>
	/// <value>The heart value.</value>
	public int HeartValue {
		get { return heartValue; }
	}
	
	/// <summary>
	/// ピース倍率
	/// </summary>
	/// <value>The piece rate.</value>
	public int PieceRate {
		get { return pieceRate; }
	}
}
