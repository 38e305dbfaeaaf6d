/*
 * Builds the equipment screen for one character, where a six-entry cursor moves over the weapon,
 * armour and accessory slots. User hands every press except B to that cursor. Paint draws the
 * fixed header and command row, then the slot box with each slot's label and equipped item name
 * beside the class, the name and a sprite. Below that it draws a fixed item list and a stat
 * comparison built from two parallel arrays, colouring each new value by the direction of change.
 * It ends with a one-line message box.
 */
using System.Diagnostics;
using Alnodor;
using Col = System.Drawing.Color;

namespace Scene
{
    class MenuEquip : Base, IScene
    {
        Character ch;
        /// <summary>
        /// One cursor entry per slot row in the slot box, so index 0 is the right hand and index 5
        /// is the second accessory.
        /// </summary>
        Cursor cursor = new Cursor(6);

        public MenuEquip(Character ch)
        {
            this.ch = ch;
        }

        public bool User()
        {
            var button = inp.Pressed.Button;
            // B is tested before the cursor sees the input, so B never moves the cursor; any other
            // press goes to the cursor and the method returns true.
            if (button == Button.B) return false;
            cursor.Process(inp);
            return true;
        }
        public void Paint()
        {
            using (var soubi = fx.Relation(0, 0))
            {
                DrawChipBox(soubi, 6, 1);
                soubi.Draw(@"そうび");
            }
            using (var sarani = fx.Relation(9, 0))
            {
                DrawChipBox(sarani, 49, 1);
                sarani.Draw(@"そうび　　はずす　　さいきょう　　すべてはずす");
            }
            using (var senika = fx.Relation(0, 4))
            {
                DrawChipBox(senika, 58, 6);

                senika.Draw(44, 1, ch.Class.Name);
                senika.Draw(44, 2, ch.name);

                senika.Draw(0, 0, @"みぎて");
                senika.Draw(0, 1, @"ひだりて");
                senika.Draw(0, 2, @"あたま");
                senika.Draw(0, 3, @"からだ");
                senika.Draw(0, 4, @"アクセサリ");
                senika.Draw(0, 5, @"アクセサリ");

                // The cursor is drawn in the same relation as the slot rows, so cursor index i
                // lines up with row i.
                DrawCursor(senika, cursor);

                senika.Draw(12, 0, ch.Hand1.Name);
                senika.Draw(12, 1, ch.Hand2.Name);
                senika.Draw(12, 2, ch.Head.Name);
                senika.Draw(12, 3, ch.Body.Name);
                senika.Draw(12, 4, ch.Accessory1.Name);
                senika.Draw(12, 5, ch.Accessory2.Name);

                // Each character owns a block of 11 sprite frames in war, and ch.num * 11 picks
                // frame 0 of that block; for num 2 this is entry 22.
                peldaria.DrawSprite(war[ch.num * 11], senika.RelativeX(40), senika.RelativeY(4.0f), 64);
            }
            {
                // These two arrays line up by index with the ten labels in paras below, so
                // before[i] and after[i] both belong to label i.
                int[] before = new int[] { 50, 45, 45, 52, 120, 5, 88, 70, 70, 23 };
                int[] after = new int[] { 52, 44, 45, 52, 140, 5, 94, 50, 70, 29 };
                using (var sample = fx.Relation(0, 18)) 
                {
                    DrawChipBox(sample, 23, 11);
                    sample.X += 2;
                    sample.Draw(@"＠アルテマウエポン",
                           @"＠むらまさ",
                           @"＠えいゆうのかぶと",
                           @"＠えいゆうのよろい");
                    sample.Draw(@"＠えいゆうのこて",
                           @"＠ほのおのゆびわ",
                           @"＠さんごのゆびわ",
                           @"＠こおりのゆびわ",
                           @"＠だいちのゆびわ");
                }
                using (var optPara = fx.Relation(26, 18))
                {
                    DrawChipBox(optPara, 32, 11);

                    var paras = new string[]{
                        @"ちから",
                        @"すばやさ",
                        @"たいりょく",
                        @"まりょく",
                        @"こうげきりょく",
                        @"こうげきかいすう",
                        @"ぼうぎょりょく",
                        @"かいひりつ",
                        @"まほうぼうぎょ",
                        @"そうびのおもさ"
                    };
                    
                    float y = 0;
                    for (int I = 0; I < paras.Length; I++)
                    {
                        // y accumulates, so a half-row gap opens before attack power and another
                        // before weight: index 4 lands at 4.5 and index 9 at 10.
                        if (I == 4 || I == 9) y += 0.5f;
                        float Y = I + y;
                        int delta = after[I] - before[I];
                        // For weight a rise counts as worse, so its delta is negated: 23 to 29
                        // gives 6, then -6, and the value turns red.
                        if (I == 9) delta = -delta;
                        // Strength 50 to 52 is shown in lime, agility 45 to 44 in red, and stamina
                        // 45 to 45 in white.
                        var C = delta > 0 ? Col.Lime : delta < 0 ? Col.Red : Col.White;
                        optPara.Draw(0, Y, paras[I]);
                        optPara.Draw(18, Y, @"{0,3}", before[I]);
                        optPara.Draw(24, Y, @"…");
                        optPara.Draw(26, Y, C, @"{0,3}", after[I]);
                        
                    }
                }
                using (var message = fx.Relation(0, 42))
                {
                    DrawChipBox(message, 58, 1);
                    message.Draw(@"かわで　できた　こて");
                }
            }
        }
    }
}
