/*
 * Three ad placements, CUSTOM 0, TOP 1 and BOTTOM 2, with CUSTOM as the default.
 */
namespace AudienceNetwork
{
	public enum AdPosition
	{
		CUSTOM,
		TOP,
		BOTTOM
	}
}
