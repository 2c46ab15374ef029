/// <summary>
/// Game types: None and a single other, Single4x4.
/// </summary>
public enum eGameType
{
	None,
	Single4x4,
}
