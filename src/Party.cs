using System.Collections.Generic;

/// <summary>
/// パーティとふくろ
/// </summary>
public class Party {
	/// <summary>
	/// Static, so all scenes, which inherit Party through Scene.Base, share one party and bag.
	/// </summary>
	public static List<Character>
		chars = new List<Character>();

	/// <summary>
	/// 容量がふくろの大きさ
	/// </summary>
	public static List<Item>
		items = new List<Item>(256);
}
