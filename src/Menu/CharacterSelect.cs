/*
 * Lets the player pick a party member with a cursor; the scene converts to the chosen index, or -1
 * when cancelled.
 */
using System;
using Alnodor;

namespace Scene {
    class CharacterSelect : Base, IScene {
        Cursor cursor = new Cursor(Party.chars.Count);
        int selected = -1;

        public static implicit operator int(CharacterSelect c) {
            return c.selected;
        }

		public CharacterSelect() {
			this.selected = -1;
		}

        /// <summary>
        /// Runs a fresh instance as a nested scene and copies its choice, so true means a member
        /// was picked.
        /// </summary>
        public bool Select() {
            CharacterSelect c = new CharacterSelect();
            form.RunCascade(c);
            this.selected = c.selected;
            return c.selected != -1;
        }

        public bool User() {
            // Returning false ends the scene: B cancels, A keeps the cursor index, other buttons
            // move the cursor.
            switch (inp.Pressed.Button) {
                case Button.B: selected = -1; return false;
                case Button.A: selected = cursor; return false;
                default: cursor.Process(inp); return true;
            }
        }

        public void Paint() {
            // Each row is 22.5 units lower, and a member with posi 1 gets its cursor 8 units
            // further right.
            DrawCursor(26 + Party.chars[cursor].posi * 8, 14 + 22.5f * cursor);
        }
    }
}
