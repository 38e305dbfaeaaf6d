/// <summary>
/// 固有の特殊行動
/// </summary>
public enum ClassSpec {
	/// <summary>
	/// 後列は後ろからランダム
	/// </summary>
	Mage,
}
