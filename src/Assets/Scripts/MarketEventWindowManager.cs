/*
 * Fills an event-info window from either a store-event or a street-event master row. Name and
 * detail text come from the matching text table. The remaining time is the event's end time from
 * NetworkEventManager minus the parsed network time.
 */
using UnityEngine;
using System;

/// <summary>
/// イベント進行中
/// </summary>
public class MarketEventWindowManager : WindowBase {

	/// <summary>
	/// 部屋名表示用ラベル
	/// </summary>
	public UILabel nameLabel;


	/// <summary>
	/// 残り時間表示用ラベル
	/// </summary>
	public UILabel dateLabel;

	/// <summary>
	/// 説明用ラベル
	/// </summary>
	public UILabel detailLabel;

	/// <summary>
	/// データ設定
	/// </summary>
	public void SetData(MasterMarketStoreEvent master)
	{
		this.nameLabel.text = MasterDataCenter.getMasterMarketStoreEventText[master.TextId].EventText;

		DateTime now = NetworkCommon.ParseDate(NetworkManager.GetNetworkTime());

		// The store event's end is looked up by EventId in NetworkMarketOpening.
		TimeSpan timeSpan = SingletonMonoBehaviour<NetworkEventManager>.Instance.NetworkMarketOpening[master.EventId].dateTimeEnd - now;

		// Example: a span of 2 days, 5 hours and 30 minutes shows as あと2日5時間30分; seconds are
		// dropped.
		this.dateLabel.text = "開催期間：あと" + timeSpan.Days + "日"
			 + timeSpan.Hours + "時間" + timeSpan.Minutes + "分";

		this.detailLabel.text = MasterDataCenter.getMasterMarketStoreEventText[master.TextId].DetailText;
	}

	public void SetData(MasterMarketStreetEvent master)
	{
		this.nameLabel.text = MasterDataCenter.getMasterMarketStreetEventText[master.TextId].EventText;

		// Same calculation as the store overload, but through NetworkMyShopOpening.
		TimeSpan timeSpan = SingletonMonoBehaviour<NetworkEventManager>.Instance.NetworkMyShopOpening[master.EventId].dateTimeEnd - NetworkCommon.ParseDate(NetworkManager.GetNetworkTime());

		this.dateLabel.text = "開催期間：あと" + timeSpan.Days + "日"
				+ timeSpan.Hours + "時間" + timeSpan.Minutes + "分";

		this.detailLabel.text = MasterDataCenter.getMasterMarketStreetEventText[master.TextId].DetailText;
	}

    protected override void DoUpdate()
    {

    }
}
