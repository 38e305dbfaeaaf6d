/*
 * Reads the keyboard as buttons, with the keys table mapping each Button index to a key. Update
 * runs once per frame. On its first call it acquires the keyboard. It then sets Pressed for keys
 * that are down now but were not down at the last Update, and refreshes Down. Index 0 is skipped
 * throughout.
 */
using System;
using DInput = Microsoft.DirectX.DirectInput;

namespace Alnodor {
	/// <summary>
	/// キーボードをボタンとして読む
	/// </summary>
	public class Input : IDisposable {
		/// <summary>
		/// ボタンの状態
		/// </summary>
		public class State {
			/// <summary>
			/// The keys table must not have more entries than MaxButtons, or Update writes past the
			/// end.
			/// </summary>
			public bool[]
				buttons = new bool[(int)Button.MaxButtons];

			public bool Up { get { return buttons[(int)Button.Up]; } }
			public bool Down { get { return buttons[(int)Button.Down]; } }
			public bool Left { get { return buttons[(int)Button.Left]; } }
			public bool Right { get { return buttons[(int)Button.Right]; } }
			public bool A { get { return buttons[(int)Button.A]; } }
			public bool B { get { return buttons[(int)Button.B]; } }

			/// <summary>
			/// 最初に押されているボタン
			/// </summary>
			public Button Button {
				get {
					// Starts at 1 to skip index 0; the lowest pressed index wins, so Up beats A.
					for (int i = 1; i < buttons.Length; ++i) {
						if (buttons[i]) {
							return (Button)i;
						}
					}
					return Button.None;
				}
			}
		}

		/// <summary>
		/// Button の順に対応するキー
		/// </summary>
		private static readonly DInput.Key[]
			keys = {
				0, DInput.Key.Up, DInput.Key.Down, DInput.Key.Left, DInput.Key.Right,
				DInput.Key.Z, DInput.Key.X, DInput.Key.C, DInput.Key.V, DInput.Key.A, DInput.Key.S,
				DInput.Key.Return, DInput.Key.Tab,
			};

		private DInput.Device
			keyboard;

		/// <summary>
		/// 押されているボタン
		/// </summary>
		public State
			Down = new State();

		/// <summary>
		/// 今回押されたボタン
		/// </summary>
		public State
			Pressed = new State();

		public void Update() {
			// Lazy, so Update also reacquires the keyboard after Dispose.
			if (keyboard == null) {
				keyboard = new DInput.Device(DInput.SystemGuid.Keyboard);
				keyboard.Acquire();
			}
			DInput.KeyboardState state = keyboard.GetCurrentKeyboardState();
			for (int i = 1; i < keys.Length; ++i) {
				bool down = state[keys[i]];
				// Must read Down before it is overwritten; in the other order Pressed would always
				// be false.
				Pressed.buttons[i] = down && !Down.buttons[i];
				Down.buttons[i] = down;
			}
		}

		/// <summary>
		/// キーボードを手放す (次の Update で取り直す)
		/// </summary>
		public void Dispose() {
			if (keyboard != null) {
				keyboard.Dispose();
				keyboard = null;
			}
		}
	}
}
