/// <summary>
/// アイテムの大まかなタイプ
/// </summary>
public enum ItemType {
	/// <summary>
	/// Misc is zero, so it is the default for an unset ItemType.
	/// </summary>
	Misc,

	Weapon,

	Shield,
	Helmet,
	Armour,
	Gauntlets,
	Shoes,
	Accessory,

	Potion,
}
