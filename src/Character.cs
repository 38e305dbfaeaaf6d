/// <summary>
/// Holds one party member's level, experience, HP and MP pools, status effects and eight equipment
/// slots, and derives its combat figures from its level. Setting Experience clamps the total
/// through Const.RoundExperience and recomputes the level. Base stats (Orig*) grow linearly with
/// Level. They are clamped to 1..120 as Curr* values, which then feed attack, hit rate, hit count,
/// defence, dodge and magic defence, each with its own clamp. MaxHitpoint and MaxMagicpoint adjust
/// the stored maxima by the active entries in status. The constructor resolves the class name
/// through Class.DB, so that class must be registered before any Character naming it is built.
/// </summary>
public class Character {
	private int
		hp;
	private int
		hpMax;
	private int
		mp;
	private int
		mpMax;
	private int
		level;
	private int
		xp;

	public string
		name;
	public Class
		Class;
	public int
		posi;	// パーティ上の位置(0..5)
	public int
		num;	// パーティ上の位置(0..n)
	public Item[]
		equip;	// 装備(右手、左手、頭、体、腕、足、装飾品、装飾品)
	public Status
		status;

	public int
		Level {
		get {
			return level;
		}
	}

	public int
		Experience {
		get {
			return xp;
		}
		set {
			// The level is recomputed from the clamped total, not the raw value. The threshold for
			// level i works out to 100*i*i+100: 200 for level 1, 500 for level 2 and 240200 for
			// level 49. Thresholds only rise, so the last one reached wins, the level stays 0
			// below 200, and it never exceeds 49.
			xp = Const.RoundExperience (value);
			level = 0;

			for (int i = 1; i < 50; ++i) {
				int nlvexp = i * 100 + i * (i - 1) * 100 + 100;
				if (xp >= nlvexp) {
					level = i;
				}
			}
		}
	}

	public int
		Hitpoint {
		get {
			// Clamped against the stored hpMax, not the status-adjusted MaxHitpoint.
			return Const.RoundHp (hp, hpMax);
		}
		set {
			hp = Const.RoundHp (value, hpMax);
		}
	}

	public int
		Magicpoint {
		get {
			return Const.RoundMp (mp, mpMax);
		}
		set {
			mp = Const.RoundMp (value, mpMax);
		}
	}

	public int
		MaxHitpoint {
		get {
			// The steps run in order with integer division. With hpMax 800 and both 狂戦士 and カーズ
			// active, the result is 800+100-100 = 800, and ミニマム then cuts it to 80.
			int r = hpMax;
			// 狂戦士、　→　⑧
			// カーズ、　→　-⑧
			// ミニマム　→　①／⑩
			if (status.狂戦士 > 0) {
				r += hpMax / 8;
			}
			if (status.カーズ > 0) {
				r -= hpMax / 8;
			}
			if (status.ミニマム > 0) {
				r /= 10;
			}
			return r;
		}
		set {
			hpMax = Const.RoundHp (value);
			
		}
	}
	public int
		MaxMagicpoint {
		get {
			int r = mpMax;
			if (status.カーズ > 0) {
				r -= mpMax / 8;
			}
			return r;
		}
		set {
			mpMax = Const.RoundHp (value);
			
		}
	}
	public int
		OrigHitpoint {
		get {
			return 3000;
		}
	}
	public int
		OrigMagicpoint {
		get {
			return 150;
		}
	}

	public int
		OrigStr {
		get {
			// Integer division. OrigStr runs from 9 at level 0 to 9+49*41/50 = 49 at level 49.
			return 9 + Level * 41 / 50;
		}
	}

	public int
		OrigAgi {
		get {
			return 13 + Level * 52 / 50;
		}
	}

	public int
		OrigVit {
		get {
			return 12 + Level * 48 / 50;
		}
	}

	public int
		OrigMag {
		get {
			return 14 + Level * 66 / 50;
		}
	}

	public int
		CurrStr {
		get {
			int r = OrigStr;
			// range120 clamps to 1..120, so a Curr stat is never 0.
			return range120 (r);
		}
	}
	public int
		CurrAgi {
		get {
			int r = OrigAgi;
			return range120 (r);
		}
	}
	public int
		CurrVit {
		get {
			int r = OrigVit;
			return range120 (r);
		}
	}
	public int
		CurrMag {
		get {
			int r = OrigMag;
			return range120 (r);
		}
	}

	/// <summary>
	/// 攻撃力
	/// ＳＴＲ
	/// </summary>
	public int
		CurrAtk {
		get {
			int r = CurrStr;
			return range255 (r);
		}
	}
	/// <summary>
	/// 命中
	/// ＳＴＲ＋ＡＧＩ
	/// </summary>
	public int
		CurrHitRate {
		get {
			int r = CurrStr+CurrAgi;
			return range (r, 10, 200);
		}
	}
	/// <summary>
	/// 攻撃回数
	/// (ＳＴＲ＋ＡＧＩ)／１６＋ＳＴＲ×ＡＧＩ／１６００
	/// </summary>
	public int
		CurrHitCount {
		get {
			// At level 49, CurrStr is 49 and CurrAgi is 63, so the result is 112/16 = 7 plus
			// 3087/1600 = 1, giving 8 hits. The total is clamped to 1..32.
			int r = (CurrStr+CurrAgi)/16+CurrStr*CurrAgi/1600;
			return range (r, 1, 32);
		}
	}
	/// <summary>
	/// 防力
	/// ＶＩＴ
	/// </summary>
	public int
		CurrDef {
		get {
			int r = CurrVit;
			return range255 (r);
		}
	}

	/// <summary>
	/// 回避＝
	/// ＡＧＩ－重量
	/// </summary>
	public int
		CurrDodge {
		get {
			// Weight is subtracted before range255, so dodge never drops below 1.
			int r = CurrAgi - Weight;
			return range255 (r);
		}
	}

	/// <summary>
	/// 魔防＝
	/// ＭＡＧ
	/// </summary>
	public int
		CurrMDef {
		get {
			int r = CurrMag;
			return range255 (r);
		}
	}

	public int
		Weight {
		get {
			int r = 0;

			return r;
		}
	}

	public Item
		Hand1 {
		get {
			return equip[0];
		}
	}

	public Item
		Hand2 {
		get {
			return equip[1];
		}
	}
	public Item
		Head {
		get {
			return equip[2];
		}
	}
	public Item
		Body {
		get {
			return equip[3];
		}
	}
	public Item
		Hands {
		get {
			return equip[4];
		}
	}
	public Item
		Feet {
		get {
			return equip[5];
		}
	}
	public Item
		Accessory1 {
		get {
			return equip[6];
		}
	}
	public Item
		Accessory2 {
		get {
			return equip[7];
		}
	}

	public Character(int num, int pos, string n, string cls) {
		this.num = num;
		this.posi = pos;
		// The indexer throws KeyNotFoundException when cls was not registered through
		// Class.Regist.
		Class = Class.DB[cls];
		name = n;
		// All eight slots get a fresh Item, so the slot properties return non-null after
		// construction.
		equip = new Item[8];
		for (int i = 0; i < equip.Length; ++i) {
			equip[i] = new Item ();
		}
	}

	private static int range120(int x) {
		return range (x, 1, 120);
	}
	private static int range255(int x) {
		return range (x, 1, 255);
	}
	/// <summary>
	/// Clamps x into min..max. The min bound is tested first.
	/// </summary>
	private static int range(int x, int min, int max) {
		if (x < min) {
			return min;
		}
		if (x > max) {
			return max;
		}
		return x;
	}
}
