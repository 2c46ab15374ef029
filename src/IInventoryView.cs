public interface IInventoryView
{
	void SetOwner(ICard owner);
	void RefreshSlotRange(int from, int to);
}
