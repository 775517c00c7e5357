/// <summary>
/// Three match states numbered 1 to 3, so HasSymbolAndMatch equals HasSymbol bitwise OR HasMatch.
/// </summary>
internal enum MatchState
{
	HasSymbol = 1,
	HasMatch,
	HasSymbolAndMatch
}
