/// <summary>
/// How a passive ability ticks: every frame, or once per refreshTime seconds.
/// </summary>
public enum RefreshType
{
    EveryFrame,
    TimedDelay
}
