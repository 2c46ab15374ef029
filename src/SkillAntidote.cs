/// <summary>
/// Antidote skill: it cures a poisoned target, or else hands the antidote to the target as an
/// inventory item. Contact holds the shared logic, which ConsumeAntidote also uses with the
/// hand-over turned off.
/// </summary>
class SkillAntidote : SkillBase
{
    public DataAntidote AntidoteData { get; private set; }


    #region Skill/Init
    public override eSkillType Type { get { return eSkillType.Antidote; } }

    public void Init(DataAntidote antidoteData)
    {
        AntidoteData = antidoteData;
    }
    #endregion

    #region Skill/Call
    protected override SkillResult OnAttack(ICard target)
    {
        Contact(target, AntidoteData, false);
        // Stop is returned even when Contact fails, so Attack still starts the cooldown.
        return SkillResult.Stop;
    }

    public static bool Contact(ICard target, DataAntidote data, bool onlyUse)
    {
        if (target.HasBuff(eBuffType.Poison))
        {
            GVar.Sound.PlayHeal();
            target.RemoveBuff(eBuffType.Poison);
            target.NotifyDataChange();
            return true;
        }

        // Skipped when the antidote is used from the inventory, so using one never puts a new one
        // back.
        if (!onlyUse)
        {
            if (target.Give(new ConsumeAntidote(target, data)))
            {
                GVar.Sound.PlayInventory();
                return true;
            }

            GVar.Sound.PlayMiss();
        }
        return false;
    }
    #endregion
}
