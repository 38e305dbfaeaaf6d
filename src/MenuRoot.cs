/*
 * Builds the root field menu with a ten-entry cursor. Entries 0 and 1 are class and ability, and
 * entries 2 to 9 are the main commands in a second box. A runs the command under the cursor, some
 * after a character is picked with CharacterSelect. Left opens the party order screen through
 * RunCascade. Paint draws the side panels unless that order screen is active, then the party list
 * with an animated sprite per member.
 */
using System;
using System.Diagnostics;
using System.Linq;
using Alnodor;

namespace Scene
{
    class MenuRoot : Base, IScene
    {
        Cursor cursor = new Cursor(10);
        /// <summary>
        /// Set only while RunCascade runs MenuOrder, and Paint reads it to hide the side panels
        /// during that time.
        /// </summary>
        bool orderSetup;

        public MenuRoot()
        {
        }

        public bool User()
        {
            // Presses the cursor uses never reach the Left or A handling.
            if (cursor.Process(inp)) return true;

            if (inp.Pressed.Left)
            {
                orderSetup = true;
                form.RunCascade(new MenuOrder());
                orderSetup = false;
            }
            else if (inp.Pressed.A)
            {
                var CSel = new CharacterSelect();

                // Cases 0 and 1 only run the character picker, and entries 7 and 8 do nothing.
                // Cases 3 to 5 open their screen only when Select returns true.
                switch ((int)cursor)
                {
                    case 0: CSel.Select(); break;
                    case 1: CSel.Select(); break;
                    case 2: form.Run(new MenuItem()); break;
                    case 3: if (CSel.Select()) form.Run(new MenuMagic(new Ut.CharIndex(CSel))); break;
                    case 4: if (CSel.Select()) form.Run(new MenuEquip(Party.chars[CSel])); break;
                    case 5: if (CSel.Select()) form.Run(new MenuStatus(Party.chars[CSel])); break;
                    case 6: form.Run(new Battle()); break;
                    case 9: form.Run(new MenuSave()); break;
                }

            }
            return true;
        }

        public void Paint()
        {
            DrawChipBox(fx, 58, 22);

            // The root scene always shows its cursor; otherwise it blinks, drawn only on even
            // frames.
            var CursorFrame = RootScene || (form.Frames & 1) == 0;

            if (!orderSetup)
            {
                using (var ClassF = fx.Relation(48, 00))
                {
                    DrawChipBox(ClassF, 10, 2);
                    // Each box draws the cursor only for its own index range, so exactly one box
                    // shows it.
                    if (CursorFrame && 0 <= (int)cursor && (int)cursor <= 1) DrawCursor(ClassF, cursor);
                    ClassF.Draw(@"クラス", @"アビリティ");
                }
                using (var MenuF = fx.Relation(48, 6))
                {
                    DrawChipBox(MenuF, 10, 8);
                    // Subtracting 2 maps global index 2 (items) to row 0 of this box, through
                    // index 9 at row 7.
                    if (CursorFrame && 2 <= (int)cursor && (int)cursor <= 9) DrawCursor(MenuF, (int)cursor - 2);
                    MenuF.Draw(@"アイテム", @"まほう", @"そうび", @"ステータス", @"●せんとう", @"コンフィグ", @"ちゅうだん", @"セーブ");
                }
                using (var LocOuter = fx.Relation(48 - 6, 24))
                {
                    DrawChipBox(LocOuter, 16, 2);
                    LocOuter.Draw(@"ならくのたき", @"やすらぎのま");
                }
                using (var TimePos = fx.Relation(48 - 6, 24 + 6))
                {
                    DrawChipBox(TimePos, 16, 7);
                    TimePos.Draw(@"じかん");
                    TimePos.DrawFormat(@"{0,8}", @"20:25");
                    TimePos.Draw(@"ギル");
                    TimePos.DrawFormat(@"{0,8}", 5632460);
                }
            }
            {
                int Index;
                for (Index = 0; Index < Party.chars.Count; Index++)
                {
                    var C = Party.chars[Index];

                    // Each member row takes 9 units, with a half-unit top margin.
                    var optParam = fx.Relation(1, 0.5f + 9 * Index);
                    optParam.SetUnit(8, 8);
                    optParam.Draw(0, 0, C.name);
                    optParam.Draw(14, 0, C.Class.Name);
                    optParam.Draw(14, 1, @"LV");
                    optParam.Draw(14, 2, @"HP");
                    optParam.Draw(14, 3, @"MP");

                    optParam.Draw(20, 1, @"{0,2}", C.Level);
                    optParam.Draw(20, 2, @"{0,4}/{1,4}", C.Hitpoint, C.MaxHitpoint);
                    optParam.Draw(20, 3, @"{0,4}/{1,4}", C.Magicpoint, C.MaxMagicpoint);

                    // The sprite x grows by 4 units for each step of C.posi. Adding Index * 13 to
                    // the frame count offsets each member's animation phase.
                    peldaria.DrawSprite(war[11 * C.num + AnimPattern(Index, form.Frames + Index * 13)], optParam.RelativeX(3 + C.posi * 4), optParam.RelativeY(5), 64);
                }
            }
        }

        /// <summary>
        /// Maps a party index to a sprite frame offset. Index 0 and any index above 5 stay on frame
        /// 0, and indices 1 to 5 each follow their own pattern at frame fr.
        /// </summary>
        int AnimPattern(int index, int fr)
        {
            switch (index)
            {
                case 1: return AnimPatterns.武器攻撃One[fr];
                case 2: return AnimPatterns.素手攻撃[fr];
                case 3: return AnimPatterns.魔法詠唱[fr];
                case 4: return AnimPatterns.ワッショイ[fr];
                case 5: return AnimPatterns.ワッショイSlow[fr];
                default: return 0;
            }
        }
    }
}
