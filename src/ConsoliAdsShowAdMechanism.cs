/// <summary>
/// Two ways of ordering ads to show, RoundRobin as 1 and Priority as 2.
/// </summary>
public enum ConsoliAdsShowAdMechanism
{
	RoundRobin = 1,
	Priority
}
