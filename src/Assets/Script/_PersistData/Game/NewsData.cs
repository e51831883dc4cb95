/*
 * Holds one saved news entry for JsonFx opt-in serialization: title, link, delivery date text, an
 * importance flag and a read flag. After construction only the read flag can change, through
 * IsRead. An entry starts unread unless isRead is passed as true.
 */
using Pathfinding.Serialization.JsonFx;

[JsonOptIn]
public class NewsData
{
	#region フィールド

	[JsonMember] private string title;
	[JsonMember] private string url;
	[JsonMember] private string deliveryDate;

	[JsonMember] private bool isRead;
	[JsonMember] private bool isImportant;

	#endregion

	public NewsData (string title, string url, string deliveryDate, bool isImportant, bool isRead = false)
	{
		this.title = title;
		this.url = url;
		this.deliveryDate = deliveryDate;
		this.isRead = isRead;
		this.isImportant = isImportant;
	}

	public string Title
	{
		get {
			return title;
		}
	}

	public string Url
	{
		get {
			return url;
		}
	}

	public string DeliveryDate
	{
		get {
			return deliveryDate;
		}
	}

	public bool IsRead
	{
		get {
			return isRead;
		}
		set {
			isRead = value;
		}
	}

	public bool IsImportant
	{
		get {
			return isImportant;
		}
	}

}
