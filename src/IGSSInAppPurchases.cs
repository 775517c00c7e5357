/// <summary>
/// Receives each purchase outcome keyed by product sku, with one method for success and one for
/// failure.
/// </summary>
public interface IGSSInAppPurchases
{
	void PurchaseSuccessful(string sku);

	void PurchaseFailed(string sku);
}
