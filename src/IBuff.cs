/// <summary>
/// Contract for a typed buff with a remaining duration that is notified of turn changes and can
/// report itself expired.
/// </summary>
public interface IBuff
{
	eBuffType Type { get; }
	int RemainDuration { get; }

	bool IsExpired();
	void OnTurnChanged();
}
