/*
 * Reorders the party from a menu. The first A press marks the member under the cursor. The second
 * A swaps the marked and current members, or flips that member's posi if the same one is chosen
 * twice. B clears a mark or, with none, closes the menu. Paint blinks the marked cursor, draws the
 * current one and lists the stats of the member under the cursor.
 */
using Alnodor;

namespace Scene {
    class MenuOrder : Base, IScene {
        Cursor cursor = new Cursor(5);
        /// <summary>
        /// -1 means no member is marked; otherwise it holds the marked member's index.
        /// </summary>
        int select = -1;

        public bool User() {
            switch (inp.Pressed.Button) {
                case Button.A:
                    if (select == -1) {
                        select = cursor;
                    }
                    else {
                        // 選択したキャラが被っていない場合は位置を入れ替える
                        if (cursor == select) {
                            Character p = Party.chars[cursor];
                            // 1 - posi toggles between 0 and 1, e.g. 0 becomes 1.
                            p.posi = 1 - p.posi;
                        }
                        else {
                            // Swaps the two entries in Party.chars through a temporary, e.g.
                            // marking 0 then choosing 2 exchanges the first and third members.
                            Character p = Party.chars[cursor];
                            Party.chars[cursor] = Party.chars[select];
                            Party.chars[select] = p;
                        }
                        // Clearing the mark here lets the next A start a new choice.
                        select = -1;
                    }
                    break;
                case Button.B:
                    // With a mark, B only clears it; the menu closes only when nothing is marked.
                    if (select == -1) {
                        return false;
                    }
                    else {
                        select = -1;
                    }
                    break;
                case Button.Right:
                    // Right closes the menu even while a member is marked, leaving the mark
                    // unapplied.
                    return false;
                default:
                    cursor.Process(inp);
                    break;
            }
            return true;
        }

        private void DrawCursor(int index) {
            DrawCursor(26 + Party.chars[index].posi * 8, 16 + 22 * index);
        }

        public void Paint() {
            // Drawing only when Frames is even makes the marked cursor blink every other frame.
            if (select != -1 && (form.Frames & 1) == 0) {
                DrawCursor(select);
            }
            // When the cursor sits on the marked member, only the blinking cursor is drawn.
            if (select != cursor) {
                DrawCursor(cursor);
            }
            using (Fontlet font = fx.Relation(42, 30)) {
                Character p = Party.chars[cursor];
                DrawChipBox(font, 16, 7);
                font.Draw(0, 0, "こうげき");
                font.Draw(0, 1, "めいちゅう");
                font.Draw(0, 2, "かいすう");
                font.Draw(0, 4, "ぼうぎょ");
                font.Draw(0, 5, "かいひ");
                font.Draw(0, 6, "まぼう");
                // {0,3} right-aligns each stat in three characters so the columns line up.
                font.Draw(10, 0, "{0,3}", p.CurrAtk);
                font.Draw(10, 1, "{0,3}", p.CurrHitRate);
                font.Draw(10, 2, "{0,3}", p.CurrHitCount);
                font.Draw(10, 4, "{0,3}", p.CurrDef);
                font.Draw(10, 5, "{0,3}", p.CurrDodge);
                font.Draw(10, 6, "{0,3}", p.CurrMDef);
            }
            using (Fontlet font = fx.Relation(48, 0)) {
				DrawChipBox(font, 10, 2);
				font.Draw("たいれつと", "ならびかえ");
            }
        }
    }
}
