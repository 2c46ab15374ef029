/// <summary>
/// Equipment kinds used by IEquip.Type and ICard.GetEquip.
/// </summary>
public enum eEquipType
{
	Weapon,
	Shield,
}
