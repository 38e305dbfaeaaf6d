/// <summary>
/// 特殊情報
/// </summary>
public enum ItemSpec {
	/// <summary>
	/// 両手持ち
	/// </summary>
	Twohanded,
}
