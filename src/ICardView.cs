/*
 * Contract for a card's on-screen view. Initialize sets it up from a CardViewCreationParam. It
 * then moves to grid cells over a duration, plays animations, refreshes property displays and
 * reports clicks and moves to listeners.
 */
using UnityEngine;

public interface ICardView
{
	int Width { get; }
	int Height { get; }
	Sprite Sprite { get; }

	void Initialize(CardViewCreationParam param);
	bool IsVisible();
	void SetVisible(bool on);
	void SetEnable(bool on);
	void Move(CellIndex index, float duration);
	void AddClickedListener(CardClickedDelegate onClicked);
	void AddMovedListener(CardMovedDelegate onMoved);
	void RemoveMovedListener(CardMovedDelegate onMoved);
	void PlayAnimation(string name, bool keepPosition);
	void PauseAnimation();
	bool IsPlayAnimation();
	void RefreshProp(ePropType type, bool force);
	void StartScale();
}
