// Stand-in for the in-app billing plug-in. No store is reachable here, so every purchase is
// refused, unless a test's own call has set Paid.
public interface IGSSInAppPurchases
{
	void StoreSuccessfullConsumeListener (string productId);
	void StoreFailedListener ();
	void StoreSuccessfullPurchaseEventListener (string productId);
	void PurchaseSuccessful (string id);
	void PurchaseCanceled (string id);
}

public static class InAppPurchases
{
	public static bool Paid;

	public static void Purchase (string productId, IGSSInAppPurchases listener)
	{
		if (!Paid)
		{
			listener.StoreFailedListener();
			return;
		}
		listener.StoreSuccessfullPurchaseEventListener(productId);
		listener.StoreSuccessfullConsumeListener(productId);
	}
}
