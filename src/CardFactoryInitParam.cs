/// <summary>
/// Bundles a stage, play panel, cell count and click handler into one object.
/// </summary>
public class CardFactoryInitParam
{
	public Stage stage;
	public PlayPanel playPanel;
	public CellCount count;
	public CardClickedDelegate onClicked;
}
