/// <summary>
/// Inventory item that cures the owner's poison when used. It reuses the antidote skill's contact
/// logic with the give-to-inventory fallback turned off.
/// </summary>
class ConsumeAntidote : IConsume
{
    ICard m_owner;
    DataAntidote m_data;


    public ConsumeAntidote(ICard owner, DataAntidote data)
    {
        this.m_owner = owner;
        this.m_data = data;
    }

    public DataCard Data { get { return m_data; } }
    public int Number { get { return 1; } }

    public bool Use()
    {
        return SkillAntidote.Contact(m_owner, m_data, true);
    }
}
