/*
 * Checks the rules beneath the scenes: the tables Resource.Init fills, Magic registration,
 * Character clamping and derived figures, AnimPattern looping, the Cursor and Cursor2D wrap
 * arithmetic, and how Effects drops effects that have run out. The constructor runs Game.Start so
 * that every table is filled first.
 */
using System;
using System.Collections;
using Alnodor;
using Xunit;

/// <summary>
/// The rules the jobs rest on.
/// </summary>
public class RuleTests {
	public RuleTests() {
		Game.Start();
	}

	[Fact]
	public void ResourceInitRegistersClassesMagicAndItemsUnderTrimmedNames() {
		Assert.Equal(24, Class.DB.Count);
		Assert.True(Class.DB["しろまどうし"].Mage);
		Assert.False(Class.DB["あかまどうし"].Mage);
		Assert.Equal(5, Class.DB["くろまどうし"].Chip);

		Magic stun = Magic.Get("スタン");
		Assert.Equal(1, stun.level);
		Assert.Equal(Attribute.闇, stun.attribute);
		Assert.Equal(35, stun.status.よろめき);

		Assert.True(Item.DB.ContainsKey("ロングソード"));
		Assert.Equal(135, Item.DB.Count);
	}

	[Fact]
	public void MagicGetRegistersAnUnknownNameAndRegistRefusesDuplicatesAndOtherArgs() {
		Assert.False(Magic.Exist("テストの魔法"));
		Magic unknown = Magic.Get("テストの魔法");
		Assert.True(Magic.Exist("テストの魔法"));
		Assert.Same(unknown, Magic.Get("テストの魔法"));
		Assert.Equal(0, unknown.level);
		Assert.Equal(Attribute.無, unknown.attribute);

		// Regist rejects a name that is already registered with ArgumentException, and rejects the
		// extra trailing argument with a plain Exception.
		Assert.Throws<ArgumentException>(() => Magic.Regist(1, Attribute.火, MagicColor.赤, "ファイア", 10));
		Assert.Throws<Exception>(() => Magic.Regist(1, Attribute.火, MagicColor.赤, "テストの魔法2", 10, 3));
	}

	[Fact]
	public void LevelFollowsExperienceWithinItsLimits() {
		var ch = new Character(0, 0, "テスト", "せんし");
		// Level thresholds as shown: 199 gives level 0, 200 gives 1 and 1699 gives 3. Experience
		// is held between 0 and 9999999, which is level 49.
		ch.Experience = 199;
		Assert.Equal(0, ch.Level);
		ch.Experience = 200;
		Assert.Equal(1, ch.Level);
		ch.Experience = 1699;
		Assert.Equal(3, ch.Level);
		ch.Experience = 20000000;
		Assert.Equal(9999999, ch.Experience);
		Assert.Equal(49, ch.Level);
		ch.Experience = -1;
		Assert.Equal(0, ch.Experience);
	}

	[Fact]
	public void HpAndMpAreHeldToTheirMaximum() {
		var ch = new Character(0, 0, "テスト", "せんし");
		// MaxHitpoint stops at 9999. Hitpoint and Magicpoint stay between 0 and their maximum.
		ch.MaxHitpoint = 20000;
		Assert.Equal(9999, ch.MaxHitpoint);
		ch.MaxHitpoint = 800;
		ch.Hitpoint = 801;
		Assert.Equal(800, ch.Hitpoint);
		ch.Hitpoint = -5;
		Assert.Equal(0, ch.Hitpoint);
		ch.MaxMagicpoint = 150;
		ch.Magicpoint = 151;
		Assert.Equal(150, ch.Magicpoint);
		ch.Magicpoint = -1;
		Assert.Equal(0, ch.Magicpoint);
	}

	[Fact]
	public void StatusChangesMaximumHpAndMp() {
		var ch = new Character(0, 0, "テスト", "せんし");
		ch.MaxHitpoint = 800;
		ch.MaxMagicpoint = 160;
		// Starting from MaxHitpoint 800 and MaxMagicpoint 160: 狂戦士 gives 900 HP; adding カーズ gives
		// 800 HP and 140 MP; adding ミニマム gives 80 HP.
		ch.status.狂戦士 = 1;
		Assert.Equal(900, ch.MaxHitpoint);
		ch.status.カーズ = 1;
		Assert.Equal(800, ch.MaxHitpoint);
		Assert.Equal(140, ch.MaxMagicpoint);
		ch.status.ミニマム = 1;
		Assert.Equal(80, ch.MaxHitpoint);
	}

	[Fact]
	public void DerivedFiguresFollowLevel() {
		var ch = new Character(0, 0, "テスト", "せんし");
		Assert.Equal(new[] { 9, 22, 1, 12, 13, 14 }, new[] { ch.CurrAtk, ch.CurrHitRate, ch.CurrHitCount, ch.CurrDef, ch.CurrDodge, ch.CurrMDef });
		ch.Experience = 9999999;
		Assert.Equal(new[] { 49, 63, 59, 78 }, new[] { ch.CurrStr, ch.CurrAgi, ch.CurrVit, ch.CurrMag });
		Assert.Equal(new[] { 49, 112, 8, 59, 63, 78 }, new[] { ch.CurrAtk, ch.CurrHitRate, ch.CurrHitCount, ch.CurrDef, ch.CurrDodge, ch.CurrMDef });
	}

	[Fact]
	public void AnimPatternRepeatsItsFrames() {
		// The pictures become [3, 3, 4]. The indexer wraps by frame count, so frame 3 gives 3 and
		// frame 5 gives 5 % 3 = 2, which is 4.
		var pattern = new AnimPattern().Add(3, 2).Add(4, 1);
		Assert.Equal(3, pattern.Frames);
		Assert.Equal(new[] { 3, 3, 4, 3, 4 }, new[] { pattern[0], pattern[1], pattern[2], pattern[3], pattern[5] });
		Assert.Equal(68, AnimPatterns.武器攻撃.Frames);
		Assert.Equal(0, AnimPatterns.武器攻撃[18]);
	}

	/// <summary>
	/// A new Input with only this button pressed.
	/// </summary>
	static Input Press(Button button) {
		var inp = new Input();
		inp.Pressed.buttons[(int)button] = true;
		return inp;
	}

	[Fact]
	public void CursorWrapsBothWaysAndTakesOnlyUpAndDown() {
		// Up from 0 wraps to 2 and Down from 2 wraps to 0. Any other button returns false. A
		// cursor over zero entries stays at 0 through Inc and Dec.
		var cursor = new Cursor(3);
		Assert.True(cursor.Process(Press(Button.Up)));
		Assert.Equal(2, (int)cursor);
		Assert.True(cursor.Process(Press(Button.Down)));
		Assert.Equal(0, (int)cursor);
		Assert.False(cursor.Process(Press(Button.A)));

		var empty = new Cursor(0);
		empty.Inc();
		empty.Dec();
		Assert.Equal(0, (int)empty);
	}

	[Fact]
	public void Cursor2DScrollsAtItsEdgesAndWrapsAtTheEnds() {
		// Two columns, 17 visible rows and 40 items. Up from 0 goes to the last row: Base 6 plus Y
		// 16 × 2 gives Index 38.
		var cursor = new Cursor2D(2, 17, 40);
		Assert.True(cursor.Process(Press(Button.Up)));
		Assert.Equal(16, (int)cursor.Y);
		Assert.Equal(6, cursor.Base);
		Assert.Equal(38, cursor.Index);
		Assert.True(cursor.Process(Press(Button.Down)));
		Assert.Equal(0, cursor.Index);

		// Down wraps to 0. Sixteen Downs reach Y 16 and the 17th scrolls Base to 2, so Up then
		// moves Y to 15 without scrolling.
		for (int i = 0; i < 17; ++i) {
			cursor.Process(Press(Button.Down));
		}
		Assert.Equal(16, (int)cursor.Y);
		Assert.Equal(2, cursor.Base);
		cursor.Process(Press(Button.Up));
		Assert.Equal(15, (int)cursor.Y);

		Assert.True(cursor.Process(Press(Button.Left)));
		Assert.Equal(1, (int)cursor.X);
		Assert.False(cursor.Process(Press(Button.A)));
	}

	/// <summary>
	/// An effect whose iterator yields the given number of steps.
	/// </summary>
	class Steps : Effect.IEffect {
		int steps;
		public Steps(int steps) {
			this.steps = steps;
		}
		public IEnumerator GetIterator() {
			for (int i = 0; i < steps; ++i) {
				yield return true;
			}
		}
		public void Paint() {
		}
	}

	[Fact]
	public void EffectsDropEachEffectWhenItRunsOut() {
		var effects = new Effect.Effects();
		effects.Add(new Steps(1));
		effects.Add(new Steps(2));
		// Each Process call advances every effect one step and drops an effect when its iterator
		// has no more steps. Steps(1) goes on the second call and Steps(2) on the third.
		effects.Process();
		Assert.Equal(2, effects.Count);
		effects.Process();
		Assert.Equal(1, effects.Count);
		effects.Process();
		Assert.False(effects.Exist);
	}
}
