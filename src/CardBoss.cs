/*
 * Boss monster card: on creation it records the spawn turn and queues a spawn banner. When it is
 * scored it advances the stage level, resets the stage turn and queues a clear banner. It reports
 * itself as a boss, which makes the monster loot logic skip its trash roll.
 */
using UnityEngine;

class CardBoss : CardMonster
{
	public int SpawnTurn { get; private set; }

	public CardBoss()
	{
		State = eCardState.Normal;
		// -1 marks a boss whose Awake has not yet run; Awake overwrites it with the current stage
		// turn.
		SpawnTurn = -1;
	}

	protected override void Awake()
	{
		base.Awake();

		SpawnTurn = Stage.Turn;

		var sprite = GVar.Game.BossSpawnImage;
		var text = GVar.Data.Texts.Find("boss_spawn");
		var param = new ImageMessageParam(sprite, text);
		param.UpSec = 0.5f;
		param.OnSec = 1.0f;
		param.DownSec = 0.5f;
		param.OffsetImage = 0.0f;
		param.OffsetText = -180.0f;
		Stage.ImageMessage.Push(param);
	}

	protected override ICardView CreateView()
	{
		return gameObject.AddComponent<CardBossView>();
	}

	protected override bool IsBoss()
	{
		return true;
	}

	public override void GiveScore()
	{
		GVar.Sound.PlayWin();
		base.GiveScore();

		GVar.GS.UnlockAchievement(eAchievementType.FirstStageClear);

		// Beating the boss moves the stage up one level and restarts the stage turn count at 0.
		Stage.Props.AddLevel(1);
		Stage.Props.SetStageTurn(0);

		var sprite = GVar.Game.BossClearImage;
		var text = string.Empty;
		var param = new ImageMessageParam(sprite, text);
		param.UpSec = 0.1f;
		param.OnSec = 0.5f;
		param.DownSec = 0.1f;
		param.OffsetImage = 120.0f;
		param.OffsetText = 0.0f;
		Stage.ImageMessage.Push(param);
	}

	public override void DecideLoot()
	{
		base.DecideLoot();
	}
}
