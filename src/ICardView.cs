using UnityEngine;

public interface ICardView
{
	int Width { get; }
	int Height { get; }
	Sprite Sprite { get; }

	void Initialize(CardViewCreationParam param);
	void SetPosition(CellIndex index);
	void SetSize(Vector2 size);
	void SetSprite(Sprite sprite);
	void ShowSprite(bool on);
	bool IsVisible();
	void SetVisible(bool on);
	void SetEnable(bool on);
	void Move(CellIndex index, float duration);
	void AddClickedListener(CardClickedDelegate onClicked);
	void RemoveClickedListener(CardClickedDelegate onClicked);
	void AddMovedListener(CardMovedDelegate onMoved);
	void RemoveMovedListener(CardMovedDelegate onMoved);
	void PlayAnimation(string name, bool keepPosition);
	void PauseAnimation();
	void StopAnimation();
	bool IsPlayAnimation();
	void ChangeColor(Color color);
	void ShirinkBackground(int size);
	void ChangeBackground(Sprite sprite);
	void ShowProps(bool on);
	void RefreshProp(ePropType type, bool force);
	void StartScale();
}
