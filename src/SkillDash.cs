/*
 * Dash skill: the caster charges from its cell toward the chosen neighbor, all the way to the
 * board edge. Every live monster along that line takes damage from the caster's armor, and random
 * cards in the line are transformed. The result carries the edge cell as the caster's destination.
 */
using UnityEngine;

class SkillDash : SkillBase
{
    #region Skill/Init
    public override eSkillType Type { get { return eSkillType.Dash; } }
    #endregion

    #region Skill/Call
    protected override SkillResult OnAttack(ICard target)
    {
        GVar.Sound.PlayDash();

        var gameCellSize = GVar.Game.GetGameCellSize();
        var direction = target.Index - m_caster.Index;
        ICard[] foundCards = null;
        // toIndex becomes the edge cell in the dash direction. foundCards spans from the cell next
        // to the caster to that edge, so it includes the target itself.
        var toIndex = target.Index;
        if (direction.HasLeft())
        {
            toIndex = new CellIndex(target.Row, 0);
            foundCards = Stage.Cards.GetCardsInRow(target.Row, toIndex.col, m_caster.Col - 1);
        }
        else if (direction.HasRight())
        {
            toIndex = new CellIndex(target.Row, gameCellSize.col - 1);
            foundCards = Stage.Cards.GetCardsInRow(target.Row, m_caster.Col + 1, toIndex.col);
        }
        else if (direction.HasUp())
        {
            toIndex = new CellIndex(gameCellSize.row - 1, target.Col);
            foundCards = Stage.Cards.GetCardsInCol(target.Col, m_caster.Row + 1, toIndex.row);
        }
        else if (direction.HasDown())
        {
            toIndex = new CellIndex(0, target.Col);
            foundCards = Stage.Cards.GetCardsInCol(target.Col, toIndex.row, m_caster.Row - 1);
        }

        // The caster spends 1 armor up front, and what remains is its attack strength.
        m_caster.Armor.Remove(1);
        // Each damage floater is shifted by one card size opposite to the direction vector from
        // the hit card's position.
        var bounceOffset = new Vector3(direction.col * target.View.Width, direction.row * target.View.Height, 0);

        SkillResult ret = SkillResult.Stop;
        // Setting index makes HasMove true, telling the caller to move the caster to the edge
        // cell.
        ret.index = toIndex;
        foreach (var card in foundCards)
        {
            if (card.IsAlive() && card is CardMonster)
            {
                // 카드 방어력이 없는 경우 최소한 1칸은 데미지를 준다
                var casterAttack = Mathf.Max(1, (int)m_caster.Armor);
                // The code takes Remove's return as the amount actually removed from the monster's
                // armor.
                var receivedAmount = card.Armor.Remove(casterAttack);

                var armorRemains = casterAttack - receivedAmount;
                // Example: attack 3 against armor 1 takes 1 from armor and passes 2 on to HP; the
                // floater shows the sum of both removals.
                if (0 < armorRemains)
                {
                    receivedAmount += card.HP.Remove(armorRemains);
                }

                Stage.DamageFloaterPool.PushDamage(card.Position - bounceOffset, receivedAmount);
                PlayDamagedAnimation(card);
                ret.targets.Add(card);
            }
            else if (card is CardRandom)
            {
                // A random card holds its SkillRandom as its first skill, and the card it turns
                // into is reported in spawned.
                var skill = card.Skills[0] as SkillRandom;
                var newCard = skill.Transform();
                ret.spawned.Add(newCard);
            }
        }

        return ret;
    }
    #endregion
}
