/*
 * Records one purchase for saving: an amount and an amount type kept as strings, a receipt,
 * purchase data text and eight reserved strings.
 */
using System;
using Pathfinding.Serialization.JsonFx;

[Serializable]
[JsonOptIn]
public class PurchaseData
{
	private const int reservedCount = 8; // リザーブ用の個数
	#region フィールド

	[JsonMember] private string amount;       // 数値
	[JsonMember] private string amountType;   // 数値が，現金，ゴールド，オーブを現します。
											  // 0:現金
											  // 1:ゴールド
											  // 2:オーブ
	[JsonMember] private string receipt;
	[JsonMember] private string buyData;
	[JsonMember] private string[] reserved;   // 予備

	#endregion

	public PurchaseData()
	{
		amount = "0";
		amountType = "0";
		receipt = string.Empty;
		buyData = string.Empty;

		// The reserved entries start as null, not as empty strings.
		reserved = new string[reservedCount];
	}

	public string Amount
	{
		get {
			return amount;
		}
		set {
			amount = value;
		}
	}

	public string AmountType
	{
		get {
			return amountType;
		}
		set {
			amountType = value;
		}
	}

	public string Receipt
	{
		get {
			return receipt;
		}
		set {
			receipt = value;
		}
	}

	public string BuyData
	{
		get {
			return buyData;
		}
		set {
			buyData = value;
		}
	}

	/// <summary>
	/// Has no setter but returns the array itself, so callers can change its elements while the
	/// array keeps its length of eight.
	/// </summary>
	public string[] Reserved
	{
		get {
			return reserved;
		}
	}
}
