/*
 * Inspector-set tuning for monster views: the boss background sprite and the idle-animation
 * interval ranges, 1–3 for bosses and 3–5 for ordinary monsters by default.
 */
using UnityEngine;

public class CardMonsterSetting : MonoBehaviour
{
    public Sprite BossBackgroundImage;

	public float	BossIdleIntervalMin		= 1.0f;
	public float	BossIdleIntervalMax		= 3.0f;
	public float	MonsterIdleIntervalMin	= 3.0f;
	public float	MonsterIdleIntervalMax	= 5.0f;
}
