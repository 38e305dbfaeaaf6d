/*
 * Drives each menu and battle scene the way the form's loop does. Most tests call Game.User once
 * per frame with chosen buttons, check its return value (false ends the scene) and read private
 * fields through reflection. Two tests send real keys with xdotool through the form's own loop.
 * Party and magic tables are process-wide statics filled once by Game.Start, so any test that
 * edits them restores them. StartTests launches the built program as a separate process.
 */
using System;
using System.Diagnostics;
using System.Linq;
using System.Runtime.Serialization;
using Alnodor;
using Scene;
using Xunit;

/// <summary>
/// One test for each job of the program, through the scenes as the main menu opens them.
/// </summary>
public class JobTests : IDisposable {
	/// <summary>
	/// xUnit builds a new instance for each test, so each test gets a fresh shown form, and Dispose
	/// closes it through Game.Close.
	/// </summary>
	Form form = Game.NewForm();

	public void Dispose() {
		Game.Close(form);
	}

	[Fact]
	public void MainMenuCursorWrapsOverTheTenCommands() {
		var root = new MenuRoot();
		// Starting at 0, Up gives 9 and then 8, and Down gives 9. Escape closes the form, which
		// ends Run.
		Game.RunWithKeys(form, root, "Up", "Up", "Down", "Escape");
		Assert.Equal(9, (int)Game.Field<Cursor>(root, "cursor"));
	}

	[Fact]
	public void FormationSwapsTwoMembersAndMovesOneBetweenRows() {
		var order = new MenuOrder();
		Character first = Party.chars[0], second = Party.chars[1];
		// A picks member 0, Down moves to member 1, and A swaps the two.
		Game.User(form, order, Button.A);
		Game.User(form, order, Button.Down);
		Game.User(form, order, Button.A);
		Assert.Same(second, Party.chars[0]);
		Assert.Same(first, Party.chars[1]);

		int row = first.posi;
		// The cursor now rests on the first member at index 1; choosing that same member twice
		// flips its row, and the test assumes rows 0 and 1.
		Game.User(form, order, Button.A);
		Game.User(form, order, Button.A);
		Assert.Equal(1 - row, first.posi);
		Game.Paint(form, order);

		Game.User(form, order, Button.A);
		// With a selection pending, B only clears select to -1 and keeps the scene (true); the
		// next B leaves it.
		Assert.True(Game.User(form, order, Button.B));
		Assert.Equal(-1, Game.Field<int>(order, "select"));
		Assert.False(Game.User(form, order, Button.B));
		Assert.False(Game.User(form, order, Button.Right));

		// Undoes the swap and row change in the shared party so that later tests see the Setup
		// order.
		Party.chars[0] = first;
		Party.chars[1] = second;
		first.posi = row;
	}

	[Fact]
	public void CharacterSelectPicksOrCancels() {
		var select = new CharacterSelect();
		// Down moves to member 1 and keeps the scene open. A picks that member and ends the scene,
		// and the select then converts to that index; B instead gives -1.
		Assert.True(Game.User(form, select, Button.Down));
		Game.Paint(form, select);
		Assert.False(Game.User(form, select, Button.A));
		Assert.Equal(1, (int)select);

		var cancelled = new CharacterSelect();
		Assert.False(Game.User(form, cancelled, Button.B));
		Assert.Equal(-1, (int)cancelled);
	}

	[Fact]
	public void ItemListScrollsPastItsSeventeenRows() {
		var items = new MenuItem();
		// The list covers the bag's capacity, not its count: with 256 slots in two columns, Up
		// from 0 wraps to the last row, index 254.
		Game.User(form, items, Button.Up);
		Assert.Equal(Party.items.Capacity - 2, Game.Field<Cursor2D>(items, "cursor").Index);
		Game.User(form, items, Button.Down);
		// Down wraps back to 0. Sixteen more Downs reach the bottom row Y 16, and the 17th scrolls
		// instead, moving Base one row (two items) to 2.
		for (int i = 0; i < 17; ++i) {
			Game.User(form, items, Button.Down);
		}
		Cursor2D cursor = Game.Field<Cursor2D>(items, "cursor");
		Assert.Equal(16, (int)cursor.Y);
		Assert.Equal(2, cursor.Base);
		Game.Paint(form, items);
		Assert.False(Game.User(form, items, Button.B));
	}

	[Fact]
	public void MageMagicMenuDescribesTheMagicUnderTheCursorToTheLastRow() {
		// The mage member's menu. After three Downs, painting makes ヴァリガルマンダ exist, which shows
		// the description is looked up through Magic.Get, and that call registers the name.
		int mage = Party.chars.FindIndex(c => c.Class.Mage);
		var chi = new Ut.CharIndex(mage);
		var magic = new MenuMagic(chi);
		for (int i = 0; i < 3; ++i) {
			Game.User(form, magic, Button.Down);
		}
		Assert.False(Magic.Exist("ヴァリガルマンダ"));
		Game.Paint(form, magic);
		Assert.True(Magic.Exist("ヴァリガルマンダ"));

		Game.User(form, magic, Button.Down);
		Game.User(form, magic, Button.Down);
		Game.Paint(form, magic);

		Game.User(form, magic, Button.R);
		// R moves to the next of the five members, wrapping, and L comes back; the column count
		// follows the member shown, 3 for the next member and 4 for the mage.
		Assert.Same(Party.chars[(mage + 1) % 5], chi.Ref);
		Assert.Equal(3, Game.Field<Cursor2D>(magic, "cursor").X.Count);
		Game.Paint(form, magic);
		Game.User(form, magic, Button.L);
		Assert.Same(Party.chars[mage], chi.Ref);
		Assert.Equal(4, Game.Field<Cursor2D>(magic, "cursor").X.Count);
		Assert.False(Game.User(form, magic, Button.B));
	}

	[Fact]
	public void MagicTargetIsOneMemberOrAll() {
		var who = new MenuMagicWho(Party.chars[0]);
		Game.User(form, who, Button.Down);
		// Down picks member 1, Right switches to all members and Left back to one.
		Assert.Equal(1, (int)Game.Field<Cursor>(who, "who"));
		Game.User(form, who, Button.Right);
		Assert.True(Game.Field<bool>(who, "whoAll"));
		Game.Paint(form, who);
		Game.User(form, who, Button.Left);
		Assert.False(Game.Field<bool>(who, "whoAll"));
		Assert.False(Game.User(form, who, Button.B));
	}

	[Fact]
	public void EquipmentCursorWrapsOverSixSlots() {
		var equip = new MenuEquip(Party.chars[0]);
		Game.User(form, equip, Button.Up);
		Assert.Equal(5, (int)Game.Field<Cursor>(equip, "cursor"));
		Game.Paint(form, equip);
		Assert.False(Game.User(form, equip, Button.B));
	}

	[Fact]
	public void StatusShowsUntilB() {
		var status = new MenuStatus(Party.chars[0]);
		Game.Paint(form, status);
		Assert.True(Game.User(form, status, Button.A));
		Assert.False(Game.User(form, status, Button.B));
	}

	[Fact]
	public void BattleEffectsRunOutByThemselvesAndZXEndsIt() {
		var battle = new Battle();
		var magic = Game.Field<Effect.Effects>(battle, "magicEffects");
		var screen = Game.Field<Effect.Effects>(battle, "screenEffects");
		// Each of these buttons starts effects, leaving two magic effects and two screen effects.
		Game.User(form, battle, Button.A);
		Game.User(form, battle, Button.B);
		Game.User(form, battle, Button.Start);
		Game.User(form, battle, Button.Select);
		Assert.Equal(2, magic.Count);
		Assert.Equal(2, screen.Count);
		Game.Paint(form, battle);

		// Empty frames run until both lists run out; the cap of 1000 makes a stuck effect fail the
		// test instead of hanging it.
		for (int frame = 0; frame < 1000 && (magic.Exist || screen.Exist); ++frame) {
			Assert.True(Game.User(form, battle));
		}
		Assert.False(magic.Exist);
		Assert.False(screen.Exist);
		Game.Paint(form, battle);
		// A and B pressed together in one frame end the battle.
		Assert.False(Game.User(form, battle, Button.A, Button.B));
	}

	[Fact]
	public void SaveCursorWrapsOverFourSlots() {
		var save = new MenuSave();
		Game.User(form, save, Button.Up);
		Assert.Equal(3, (int)Game.Field<Cursor>(save, "cursor"));
		Game.Paint(form, save);
		Assert.False(Game.User(form, save, Button.B));
	}

	[Fact]
	public void WindowKeysSwitchScreenKeepKeysAndEscCloses() {
		var root = new MenuRoot();
		object text = Game.Static(typeof(Scene.Base), "text");
		// F2 hides and shows the window, which makes Scene.Base.Init build a new text object. The
		// two Downs still reach the menu, and Escape disposes the form.
		Game.RunWithKeys(form, root, "F2", "Down", "F2", "F4", "Down", "Escape");
		Assert.NotSame(text, Game.Static(typeof(Scene.Base), "text"));
		Assert.Equal(2, (int)Game.Field<Cursor>(root, "cursor"));
		Assert.True(form.IsDisposed);
	}
}

public class StartTests {
	static string Xdotool(string args) {
		// timeout limits each xdotool call to 30 seconds.
		var info = new ProcessStartInfo("timeout", "30 xdotool " + args);
		info.UseShellExecute = false;
		info.RedirectStandardOutput = true;
		using (Process p = Process.Start(info)) {
			string output = p.StandardOutput.ReadToEnd().Trim();
			p.WaitForExit();
			return output;
		}
	}

	[Fact]
	public void StartSetsUpThePartyAndOpensTheWindowThatEscCloses() {
		Game.Start();
		Assert.Equal(5, Party.chars.Count);
		Assert.Contains(Party.chars, c => c.Class.Mage);
		Assert.Equal(5, Party.chars.Select(c => c.Experience).Distinct().Count());
		Assert.All(Party.chars, c => Assert.Equal(c.OrigHitpoint, c.Hitpoint));
		Assert.All(Party.chars, c => Assert.Equal(c.OrigMagicpoint, c.Magicpoint));
		Assert.Equal(Item.DB.Values, Party.items);
		Assert.All(Party.items, item => Assert.True(item.amount >= 1));
		// An image whose file failed to load, as its finalizer disposes it
		foreach (Type type in new[] { typeof(Image), typeof(Peldaria.Image2) }) {
			((IDisposable)FormatterServices.GetUninitializedObject(type)).Dispose();
		}

		var info = new ProcessStartInfo("mono", "Program.exe");
		info.WorkingDirectory = AppDomain.CurrentDomain.BaseDirectory;
		info.UseShellExecute = false;
		string search = "search --onlyvisible --name \"^Alnodor.Form Program$\"";
		// Windows with the same title that are already open are listed first so that only the new
		// program's window is taken.
		string[] before = Xdotool(search).Split('\n');
		using (Process program = Process.Start(info)) {
			string window = null;
			// Polls for up to 60 × 500 ms, that is 30 seconds.
			for (int i = 0; i < 60 && window == null; ++i) {
				System.Threading.Thread.Sleep(500);
				window = Xdotool(search).Split('\n').Except(before).FirstOrDefault();
			}
			Assert.NotNull(window);
			Xdotool("windowfocus --sync " + window + " sleep 1 keydown Escape sleep 0.15 keyup Escape");
			// After Escape the program must exit within 15 seconds.
			Assert.True(program.WaitForExit(15000));
		}
	}
}
