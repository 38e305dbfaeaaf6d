/*
 * Shows four save slots below a header box. Each slot shows the first party member's name, level
 * and hit points, plus a sprite for every party member. The slot under the cursor gets a cursor
 * mark and its sprites are drawn with the selected animation and colour. B closes the menu and
 * other buttons move the cursor.
 */
using Alnodor;

namespace Scene {
    class MenuSave : Base, IScene {
        Cursor cursor = new Cursor(4);
        int[] saveSlot = { 1, 2, 3, 4 };

        public bool User() {
            Button button = inp.Pressed.Button;

            if (button == Button.B) {
                // キャンセル
                return false;
            }

            cursor.Process(inp);
            return true;
        }

        public void Paint() {
            // セーブデータ
            int i = 0;
            foreach (int num in saveSlot) {
                // Slots start at row 6 and are 10 rows apart, so the header box at row 0 stays
                // clear.
                using (Fontlet font = fx.Relation(0, 6 + i * 10)) {
                    DrawChipBox(font, 58, 4);

                    Character ch = Party.chars[0];
                    font.Draw(0, 1, "{0}", ch.name);
                    font.Draw(0, 2, "{0,3}:{1:D2}", 13, 15);
                    font.Draw(40, 1, "LV {0,-2}", ch.Level);
                    font.Draw(40, 2, "{0,4}/{1,4}", ch.Hitpoint, ch.MaxHitpoint);

                    // Compares the cursor, converted to int, with this slot's position in the
                    // loop.
                    bool selected = (int)cursor == i;

                    for (int j = 0; j < Party.chars.Count; ++j) {
                        Character p = Party.chars[j];
                        // The sprite index is p.num * 11 plus an animation offset, so each
                        // character owns a block of 11 images; the selected slot passes 64 instead
                        // of 48.
                        peldaria.DrawSprite(war[p.num * 11 + selectedAnim(selected, j)], font.RelativeX(j * 5 + 16), font.RelativeY(3) + 6, selected ? 64 : 48, selectedColor(selected, j));
                    }

					if (selected) {
						DrawCursor(font, 1);
					}
                }
                ++i;
            }
            // Command
            using (Fontlet font = fx.Relation(0, 0)) {
                DrawChipBox(font, 58, 2);
                font.Draw(26, .5f, "セーブ");
            }
        }
    }
}
