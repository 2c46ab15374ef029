/// <summary>
/// Contract for a view that can be shown or hidden and refreshed, optionally forced.
/// </summary>
public interface IPropertyView
{
	void Show(bool on);
	void Refresh(bool force = false);
}
