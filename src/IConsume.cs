/// <summary>
/// Contract for a usable item with card data and a number; Use reports success.
/// </summary>
public interface IConsume
{
	DataCard Data { get; }
	int Number { get; }

	bool Use();
}
