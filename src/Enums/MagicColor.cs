/// <summary>
/// 魔法の属性
/// </summary>
public enum MagicColor {
	/// <summary>
	/// 赤 is zero, so it is the default for an unset MagicColor.
	/// </summary>
	赤,
	黒,
	青,
	緑,
	白,
}
