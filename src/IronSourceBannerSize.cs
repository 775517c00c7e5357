/*
 * Banner sizes numbered 1 to 5; TABLET_BANNER, value 4, is marked obsolete.
 */
using System;

public enum IronSourceBannerSize
{
	BANNER = 1,
	LARGE_BANNER,
	RECTANGLE_BANNER,
	[Obsolete("This banner type has been deprecated.")]
	TABLET_BANNER,
	SMART_BANNER
}
