public interface IBuff
{
	eBuffType Type { get; }
	int TotalDuration { get; }
	int RemainDuration { get; }
	ICard Target { get; }
	int DisplayNumber { get; }

	bool IsExpired();
	void OnTurnChanged();
}
