/*
 * Builds the magic screen for the character picked through a CharIndex, which L and R step back
 * and forth through the party. The character panel shows name, HP and MP with a sprite. The spell
 * grid lays out a fixed list of 18 spell names in 4 columns for Mage classes and 3 for others. A
 * description box looks up the spell under the cursor by name. A opens MenuMagicWho for the
 * current character.
 */
using System;
using System.Diagnostics;
using System.Drawing;
using Alnodor;

namespace Scene
{
    class MenuMagic : Base, IScene
    {
        /// <summary>
        /// The column count is read again from the current character each time, so it can change
        /// after L or R.
        /// </summary>
        int cols { get { return chi.Ref.Class.Mage ? 4 : 3; } }
        bool compact { get { return !chi.Ref.Class.Mage; } }
        Cursor2D cursor;
        Ut.CharIndex chi;

        public MenuMagic(Ut.CharIndex chi)
        {
            this.chi = chi;
            cursor = new Cursor2D(cols, 6);
        }

        public bool User()
        {
            switch (inp.Pressed.Button)
            {
                case Alnodor.Button.L: chi.Dec(); break;
                case Alnodor.Button.R: chi.Inc(); break;
                case Alnodor.Button.B: return false;
                // A opens target choice for the current character whatever cell the cursor is on.
                case Alnodor.Button.A: form.Run(new MenuMagicWho(chi.Ref)); break;
                default: cursor.Process(inp); break;
            }
            // After L or R the new character may have a different column count, so the cursor is
            // rebuilt with the new width, which also resets its position.
            if (cursor.X.Count != cols) cursor = new Cursor2D(cols, 6);
            return true;
        }

        public void Paint()
        {
            var C = chi.Ref;

            using (var mahou = fx.Relation(0, 0))
            {
                DrawChipBox(mahou, 6, 1);
                mahou.Draw(@"まほう");
            }
            using (var hazusu = fx.Relation(9, 0))
            {
                DrawChipBox(hazusu, 49, 1);
                hazusu.Draw(@"はずす");
            }
            using (var character = fx.Relation(0, 4))
            {
                DrawChipBox(character, 58, 3);
                character.Draw(10, 0, C.name);
                character.Draw(10, 1, @"HP");
                character.Draw(10, 2, @"MP");
                character.Draw(16, 1, @"{0,4}/{1,4}", C.Hitpoint, C.MaxHitpoint);
                character.Draw(16, 2, @"{0,4}/{1,4}", 34, 34);
                peldaria.DrawSprite(war[C.num * 11], character.RelativeX(5), character.RelativeY(2.5f), 64);
            }
            var magslist = new string[]
            {
                @"ファイア", @"ブリザド", @"サンダー", @"ポイズン", @"スリプル", @"トード",
                @"ファイラ", @"ブリザラ", @"サンダラ", @"ドレイン", @"ブレイク", @"バイオ",
                @"ヴァリガルマンダ", @"ヴァリガルマンダ", @"ヴァリガルマンダ", @"フレア", @"デス", @"クエイク"
            };
            using (var magics = fx.Relation(0, 12))
            {
                DrawChipBox(magics, 58, 9);

                // Non-Mage classes get the wider 150-unit column, which fits 3 columns in the box;
                // Mage classes get 140 for 4 columns.
                var ms = compact ? new Point(150, 16) : new Point(140, 16);
                // Only the row unit is set here, so the following X += 2 shift is still measured
                // in the old column unit before the final SetUnit.
                magics.SetUnit(magics.unitX, ms.Y);
                magics.X += 2;
                magics.SetUnit(ms.X, ms.Y);

                for (int I = 0; I < magslist.Length; I++)
                {
                    // With 4 columns the 18 names fill rows 0 to 4, and the last row holds 2. With
                    // 3 columns they fill exactly 6 rows. Entry 13 gets a different marker.
                    magics.Draw(I % cols, I / cols, (I == 13 ? @"◎" : @"●") + magslist[I]);
                }
                DrawCursor(magics, cursor);
            }
            // The grid has cols × 6 cells, for example 24 with 4 columns, which is more than 18
            // names, so cells past the list show no description.
            if (cursor.Index < magslist.Length)
            using (var desc = fx.Relation(0, 32))
            {
                DrawChipBox(desc, 58, 3);
                // The spell is looked up by its display name, so the three entries that share a
                // name resolve to the same spell.
                var Ma = Magic.Get(magslist[cursor.Index]);
                desc.Draw(0, 0, @"●" + Ma.name);
                desc.X += 2;
                desc.Draw(0, 1, @"レベル");
                desc.Draw(0, 2, @"ＭＰ");
                desc.Draw(8, 1, @"{0,3}", Ma.level);
                desc.Draw(8, 2, @"{0,3}", 10);
                desc.Draw(20, 1, @"いりょく");
                desc.Draw(20, 2, @"ぞくせい");
                desc.Draw(30, 1, @"{0,3}", Ma.value);
                desc.Draw(32, 2, @"{0}", Ma.attribute);
            }
        }
    }
}
