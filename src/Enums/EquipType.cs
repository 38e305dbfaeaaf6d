/// <summary>
/// 装備箇所
/// </summary>
public enum EquipType {
	Hand1,
	Hand2,
	Head,
	Body,
	Hands,
	Feet,
	Accessory1,
	Accessory2,

	/// <summary>
	/// MaxEquipments counts the slots above it, so it must stay last.
	/// </summary>
	MaxEquipments,
}
