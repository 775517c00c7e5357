/// <summary>
/// Product kinds for purchases, with Consumable as 0 and NonConsumable as 1.
/// </summary>
public enum ProductType
{
	Consumable,
	NonConsumable
}
