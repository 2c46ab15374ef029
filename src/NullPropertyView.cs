/// <summary>
/// Do-nothing property view that fills unused CardView property slots so Refresh and Show are safe
/// to call on any of them.
/// </summary>
public class NullPropertyView : IPropertyView
{
    public void Refresh(bool force = false)
    {
    }

    public void Show(bool on)
    {
    }
}
