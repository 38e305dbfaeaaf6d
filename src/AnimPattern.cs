using System.Collections.Generic;

/// <summary>
/// 絵の番号をフレームごとに並べたアニメーション (繰り返す)
/// </summary>
public class AnimPattern {
	private List<int>
		pictures = new List<int>();

	/// <summary>
	/// picture を frames フレーム表示する
	/// </summary>
	public AnimPattern Add(int picture, int frames) {
		for (int i = 0; i < frames; ++i) {
			pictures.Add(picture);
		}
		return this;
	}

	public int this[int frame] {
		get {
			return pictures[frame % pictures.Count];
		}
	}

	/// <summary>
	/// 一周のフレーム数
	/// </summary>
	public int
		Frames {
		get {
			return pictures.Count;
		}
	}
}

public static class AnimPatterns {
	public static AnimPattern
		武器攻撃One, 武器攻撃, 素手攻撃, 魔法詠唱, 待機, ワッショイ, ワッショイSlow, 瀕死, 防御;
}
