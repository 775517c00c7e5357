/// <summary>
/// Three string key constants: an RTB flag, an ad network id and a failover ad id.
/// </summary>
public static class RTBConstants
{
	public const string RTBKey = "isRtb";

	public const string ADNETWORKID_Hash_Key = "adID";

	public const string FAILOVER_HASH_KEY = "failOverAdID";
}
