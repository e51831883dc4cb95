// Stand-in for the platform store (in-app billing) that PurchaseManager buys from: no one pays here, so a purchase answers
// cancelled (unpaid) at once; only a host (a test) can make the next purchase answer paid, through Store.NextAnswer.
using System;
using System.Security.Cryptography;
using System.Text;
using Newtonsoft.Json;

public class StoreResult
{
	public const int UserCancelled = 1;

	public bool Paid;
	public bool Cancelled;
	public int ErrorCode;
	public string TransactionId;
	public string Receipt;
	public string Signature;

	// A paid purchase of productId: the receipt is the store's purchase data, the signature is Base64(SHA-256(productId)).
	public static StoreResult PaidFor(string productId)
	{
		string orderId = "GPA." + Guid.NewGuid().ToString("N");
		return new StoreResult
		{
			Paid = true,
			TransactionId = orderId,
			Receipt = JsonConvert.SerializeObject(new { orderId, productId, purchaseTime = DateTimeOffset.UtcNow.ToUnixTimeMilliseconds(), purchaseState = 0 }),
			Signature = SignatureOf(productId),
		};
	}

	public static string SignatureOf(string productId)
	{
		return Convert.ToBase64String(SHA256.HashData(Encoding.UTF8.GetBytes(productId)));
	}
}

public static class Store
{
	public static StoreResult NextAnswer;

	public static bool CanMakePayments { get { return true; } }

	public static void Purchase(string productId, Action<StoreResult> done)
	{
		StoreResult answer = NextAnswer ?? new StoreResult { Cancelled = true, ErrorCode = StoreResult.UserCancelled };
		NextAnswer = null;
		done(answer);
	}
}
