/*
 * Starts the game. Setup loads the tables and fills the party and the bag, CreateForm makes the
 * 640×480 window, and Run starts at the main menu.
 */
using System;
using System.Drawing;

namespace Program {
	static class Program {
		[STAThread]
		static void Main() {
			Setup();
			Alnodor.Form form = CreateForm();
			form.Show();
			form.Run(new Scene.MenuRoot());
		}

		/// <summary>
		/// データとパーティ、ふくろの用意
		/// </summary>
		public static void Setup() {
			Resource.Init();

			string[,] members = {
				{ "ガルフ", "せんし" },
				{ "シーナ", "シーフ" },
				{ "ドルク", "ぶとうか" },
				{ "ミリア", "あかまどうし" },
				{ "セレス", "しろまどうし" },
			};
			int[] experience = { 2600, 1700, 3700, 1000, 500 };
			for (int i = 0; i < experience.Length; ++i) {
				Character ch = new Character(i, 0, members[i, 0], members[i, 1]);
				ch.MaxHitpoint = ch.OrigHitpoint;
				ch.MaxMagicpoint = ch.OrigMagicpoint;
				ch.Hitpoint = ch.MaxHitpoint;
				ch.Magicpoint = ch.MaxMagicpoint;
				ch.Experience = experience[i];
				Party.chars.Add(ch);
			}

			foreach (Item item in Item.DB.Values) {
				// Amounts cycle from 1 to 9 by bag position: the 1st item gets 1, the 9th gets 9
				// and the 10th gets 1 again.
				item.amount = 1 + Party.items.Count % 9;
				Party.items.Add(item);
			}
		}

		/// <summary>
		/// 画面を作る (デバイスを作り直すと Scene.Base.Init が呼ばれる)
		/// </summary>
		public static Alnodor.Form CreateForm() {
			// The variable is declared first so the delegate can capture it; the delegate reads it
			// only when called, after it has been assigned.
			Alnodor.Form form = null;
			form = new Alnodor.Form(delegate { Scene.Base.Init(form); }, Scene.Base.Dispose, new Size(640, 480), new Size(640, 480));
			Scene.Base.Init(form);
			return form;
		}
	}
}
