/// <summary>
/// Contract for typed equipment with clamped HP, damage and armor, combinable through Append.
/// </summary>
public interface IEquip
{
	eEquipType Type { get; }
	ClampedInt HP { get; }
	ClampedInt Damage { get; }
	ClampedInt Armor { get; }

	void Append(IEquip other);
}
