/*
 * Boss card view: after the monster view setup, it switches to the shorter boss idle-animation
 * intervals, sets the boss background and plays the boss sound.
 */
using UnityEngine;
using UnityEngine.UI;

class CardBossView : CardMonsterView
{
	protected override void Awake()
	{
		base.Awake();

		m_spriteAnim.IntervalMin = m_setting.BossIdleIntervalMin;
		m_spriteAnim.IntervalMax = m_setting.BossIdleIntervalMax;

		ChangeBackground(m_setting.BossBackgroundImage);

		GVar.Sound.PlayBoss();
	}
}
