/// <summary>
/// Request states numbered 1 to 4: Idle, Requested, Completed and Failed.
/// </summary>
public enum RequestState
{
	Idle = 1,
	Requested,
	Completed,
	Failed
}
