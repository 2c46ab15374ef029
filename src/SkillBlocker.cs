/// <summary>
/// 블로커 스킬을 처리, 당하는 입장이다
/// </summary>
class SkillBlocker : SkillBase
{
    #region Skill/Init
    public override eSkillType Type { get { return eSkillType.Blocker; } }
    #endregion

    #region Skill/Call
    protected override SkillResult OnAttack(ICard target)
    {
        // Does nothing, but returning Stop still starts the cooldown.
        return SkillResult.Stop;
    }
    #endregion
}
