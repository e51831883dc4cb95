// Stand-in for the analytics SDKs Partytrack, AdtechStudio (AdtechStudioPlugin) and F.O.X (FoxPlugin): every call is accepted and sends nothing.
using System.Collections.Generic;

public static class Partytrack
{
	public const string ClientID = "ClientID";

	public static void openDebugInfo() { }
	public static void setConfigure(string key, string value) { }
	public static void start(int appId, string appKey) { }
	public static void sendPayment(string itemName, int itemNum, string currency, double price) { }
}

public static class AdtechStudioPlugin
{
	public static void setObject(string key, string value) { }
	public static void send(string eventName, Dictionary<string, string> values = null) { }
	public static void launchIfNeeded() { }
	public static void start() { }
}

public static class FoxPlugin
{
	public static void sendStartSession() { }
	public static void sendConversion(string url) { }
	public static void setListenerGameObject(string name) { }
	public static void checkVersionWithDelegate() { }
	public static void sendLtv(int ltvId) { }
	public static void addParameter(string name, string value) { }
	public static void sendEventPurchase(string eventName, string action, string label, string orderId, string sku, string itemName, double price, int quantity, string currency) { }
}
