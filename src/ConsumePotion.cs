/// <summary>
/// Inventory potion that restores the owner's HP by the potion's hp value, and Number reports that
/// heal amount.
/// </summary>
class ConsumePotion : IConsume
{
    ICard m_owner;
    DataPotion m_data;


    public ConsumePotion(ICard owner, DataPotion data)
    {
        this.m_owner = owner;
        this.m_data = data;
    }

    public DataCard Data { get { return m_data; } }
    public int Number { get { return m_data.hp; } }

    public bool Use()
    {
        // At full HP the potion refuses use and returns false, so it is not spent.
        if (m_owner.HP.IsMax())
        {
            return false;
        }

        GVar.Sound.PlayEat();
        m_owner.HP.Fill(m_data.hp);
        m_owner.NotifyDataChange();
        return true;
    }
}
