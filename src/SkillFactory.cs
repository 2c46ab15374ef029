/*
 * Creates a skill by adding the component that matches the skill data's type to the caster's
 * GameObject, then initialises it with the same parameters. Invalid parameters or an unlisted type
 * return null without adding a component. The return value of Init is not checked.
 */
using UnityEngine;

internal static class SkillFactory
{
	public static ISkill Create(SkillInitParam param)
	{
		if (param.IsValid() == false)
		{
			return null;
		}

		ISkill skill = null;
		GameObject obj = param.caster.GameObject;
		// Sixteen skill types are mapped, and each skill component shares its GameObject with the
		// caster card.
		switch (param.data.Type)
		{
			case eSkillType.None: skill = obj.AddComponent<SkillNone>(); break;
			case eSkillType.SkipTurn: skill = obj.AddComponent<SkillSkipTurn>(); break;
			case eSkillType.HeroAttack: skill = obj.AddComponent<SkillHeroAttack>(); break;
			case eSkillType.MonsterAttack: skill = obj.AddComponent<SkillMonsterAttack>(); break;
			case eSkillType.Heart: skill = obj.AddComponent<SkillHeart>(); break;
			case eSkillType.Poison: skill = obj.AddComponent<SkillPoison>(); break;
			case eSkillType.Antidote: skill = obj.AddComponent<SkillAntidote>(); break;
			case eSkillType.Potion: skill = obj.AddComponent<SkillPotion>(); break;
			case eSkillType.Shield: skill = obj.AddComponent<SkillShield>(); break;
			case eSkillType.Weapon: skill = obj.AddComponent<SkillWeapon>(); break;
			case eSkillType.Random: skill = obj.AddComponent<SkillRandom>(); break;
			case eSkillType.Gold: skill = obj.AddComponent<SkillGold>(); break;
			case eSkillType.Blocker: skill = obj.AddComponent<SkillBlocker>(); break;
			case eSkillType.Trash: skill = obj.AddComponent<SkillTrash>(); break;
			case eSkillType.Throw: skill = obj.AddComponent<SkillThrow>(); break;
			case eSkillType.Dash: skill = obj.AddComponent<SkillDash>(); break;
			default: return null;
		}

		skill.Init(param);

		return skill;
	}
}
