/// <summary>
/// 値の上限
/// </summary>
public class Const {
	/// <summary>
	/// Clamps to 0..9999999; negatives become 0.
	/// </summary>
	public static int RoundExperience(int v) {
		return MathUtil.MinMax(v, 0, 9999999);
	}

	public static int RoundHp(int v, int max) {
		return MathUtil.MinMax(v, 0, max);
	}

	/// <summary>
	/// 9999 is the default HP cap.
	/// </summary>
	public static int RoundHp(int v) {
		return RoundHp(v, 9999);
	}

	public static int RoundMp(int v, int max) {
		return MathUtil.MinMax(v, 0, max);
	}
}
