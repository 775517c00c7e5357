/*
 * Three gender values in which Unknown is the zero default, then Male and Female.
 */
using System.Diagnostics.CodeAnalysis;

namespace GoogleMobileAds.Api
{
	public enum Gender
	{
		Unknown,
		Male,
		Female
	}
}
