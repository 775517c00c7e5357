/// <summary>
/// Gives two native ad network names the fixed codes 27 and 44.
/// </summary>
public enum AdNetworkNameNative
{
	ADMOBNATIVEAD = 27,
	FACEBOOKNATIVE = 44
}
