/// <summary>
/// Contract for an inventory view bound to the ICard that owns it.
/// </summary>
public interface IInventoryView
{
	void SetOwner(ICard owner);
}
