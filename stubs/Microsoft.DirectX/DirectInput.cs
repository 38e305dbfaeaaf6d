// Stand-in for Managed DirectX's DirectInput, which is Windows-only native code: not the
// real library. The keyboard state holds the keys that are down in this program's own
// windows, tracked from their WinForms key messages.
using System;
using System.Collections.Generic;
using System.Windows.Forms;

namespace Microsoft.DirectX.DirectInput {
	public enum Key {
		Up = Keys.Up,
		Down = Keys.Down,
		Left = Keys.Left,
		Right = Keys.Right,
		Z = Keys.Z,
		X = Keys.X,
		C = Keys.C,
		V = Keys.V,
		A = Keys.A,
		S = Keys.S,
		Return = Keys.Return,
		Tab = Keys.Tab,
	}

	public static class SystemGuid {
		public static readonly Guid Keyboard = new Guid("6f1d2b61-d5a0-11cf-bfc7-444553540000");
	}

	public class KeyboardState {
		HashSet<Keys> down;

		internal KeyboardState(HashSet<Keys> down) {
			this.down = new HashSet<Keys>(down);
		}

		public bool this[Key key] {
			get { return down.Contains((Keys)key); }
		}
	}

	public class Device : IDisposable {
		static KeyFilter filter;

		public Device(Guid guid) {
		}

		public void Acquire() {
			if (filter == null) {
				filter = new KeyFilter();
				Application.AddMessageFilter(filter);
			}
		}

		public KeyboardState GetCurrentKeyboardState() {
			return new KeyboardState(filter.Down);
		}

		public void Dispose() {
		}

		class KeyFilter : IMessageFilter {
			const int WM_KEYDOWN = 0x100, WM_KEYUP = 0x101;
			public HashSet<Keys> Down = new HashSet<Keys>();

			public bool PreFilterMessage(ref Message m) {
				Keys key = (Keys)(int)m.WParam & Keys.KeyCode;
				if (m.Msg == WM_KEYDOWN) {
					Down.Add(key);
				} else if (m.Msg == WM_KEYUP) {
					Down.Remove(key);
				}
				return false;
			}
		}
	}
}
