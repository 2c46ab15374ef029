/// <summary>
/// Contract for a data group with one PostSerialize hook taking nothing.
/// </summary>
public interface IDataGroup
{
	void PostSerialize();
}
