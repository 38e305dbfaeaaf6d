/*
 * Builds the status screen for one character: name, class, level, HP, MP and experience, then stat
 * labels with values, a header, a command grid and an auto-ability box. A sprite plays one of two
 * animation patterns and swaps between them every 192 frames. It also flips horizontally each time
 * the pattern runs through 12 times. Labels and values are drawn on two relation sources, emp and
 * fx. Only B leaves.
 */
using System;
using Alnodor;

namespace Scene
{
    class MenuStatus : Base, IScene
    {
        Character ch;
        bool ワッショイ;

        public MenuStatus(Character ch)
        {
            this.ch = ch;

            // The starting pattern is picked at random, so two visits can open with different
            // animations.
            ワッショイ = new Random().Next() % 2 == 0;
        }

        public bool User()
        {
            var button = inp.Pressed.Button;
            if (button == Button.B) return false;
            return true;
        }

        public void Paint()
        {
            // Checked on every Paint, so the flag flips whenever Frames is a multiple of 192,
            // including frame 0.
            if (form.Frames % 192 == 0) ワッショイ = !ワッショイ;

            using (var window = fx.Relation(0, 0))
            {
                DrawChipBox(window, 58, 22);
                window.Draw(10, 1, ch.name);
                window.Draw(10, 2, ch.Class.Name);
                window.Draw(2, 4, @"LV {0,-2}", ch.Level);
                window.Draw(2, 5, @"HP {0,4}/{1,4}", ch.Hitpoint, ch.MaxHitpoint);
                window.Draw(2, 6, @"MP {0,4}/{1,4}", ch.Magicpoint, ch.MaxMagicpoint);
                window.Draw(32, 3, @"けいけんち");
                window.Draw(32, 4, @"　　　{0,8}", ch.Experience);
                window.Draw(32, 5, @"つぎのレベルまであと");
                window.Draw(32, 6, @"　　　{0,8}", 9999999);

                // The chosen pattern supplies the frame offset inside the character's 11-frame
                // block, advancing one step every 4 frames.
                AnimPattern pattern = ワッショイ ? AnimPatterns.ワッショイ : AnimPatterns.武器攻撃;
                // The width switches between 64 and -64 to mirror the sprite; if the pattern has 8
                // frames, it flips every 12 × 8 = 96 frames.
                peldaria.DrawSprite(war[ch.num * 11 + pattern[form.Frames / 4]], window.RelativeX(6), window.RelativeY(3) + 6, form.Frames / 12 / pattern.Frames % 2 == 0 ? 64 : -64.0f, 64);
            }
            {
                using (var pnames = emp.Relation(4, 16))
                {
                    int I = 0;
                    pnames.Draw(0, I++, @"ちから");
                    pnames.Draw(0, I++, @"すばやさ");
                    pnames.Draw(0, I++, @"たいりょく");
                    pnames.Draw(0, I++, @"まりょく");
                }
                using (var pnames = emp.Relation(28, 16))
                {
                    float Y = 0;
                    pnames.Draw(0, Y++, @"こうげきかいすう");
                    pnames.Draw(0, Y++, @"こうげきりょく");
                    pnames.Draw(0, Y++, @"めいちゅうりつ");
                    // The half-row gap here matches the one in the value column at 46, so labels
                    // and numbers stay level.
                    Y += 0.5f;
                    pnames.Draw(0, Y++, @"ぼうぎょりょく");
                    pnames.Draw(0, Y++, @"かいひりつ");
                    pnames.Draw(0, Y++, @"まほうぼうぎょ");
                }
                using (var optPara = fx.Relation(14, 16))
                {
                    int I = 0;
                    optPara.Draw(0, I++, @"{0,3}", ch.CurrStr);
                    optPara.Draw(0, I++, @"{0,3}", ch.CurrAgi);
                    optPara.Draw(0, I++, @"{0,3}", ch.CurrVit);
                    optPara.Draw(0, I++, @"{0,3}", ch.CurrMag);
                }
                using (var optPara = fx.Relation(46, 16))
                {
                    float Y = 0;
                    optPara.Draw(0, Y++, @"{0,2}かい", ch.CurrHitCount);
                    optPara.Draw(0, Y++, @"{0,3}", ch.CurrAtk);
                    optPara.Draw(0, Y++, @"{0,3}%", ch.CurrHitRate);
                    Y += 0.5f;
                    optPara.Draw(0, Y++, @"{0,3}", ch.CurrDef);
                    optPara.Draw(0, Y++, @"{0,3}%", ch.CurrDodge);
                    optPara.Draw(0, Y++, @"{0,3}", ch.CurrMDef);
                }
            }
            using (var chipHeader = fx.Relation(48, 0))
            {
                DrawChipBox(chipHeader, 10, 1);
                chipHeader.Draw(@"ステータス");
            }
            {
                var Num = 2;
                using (var commands = fx.Relation(6, 34))
                {
                    // The width formula allows 10 units per column plus 2 between columns: with
                    // Num 2 this gives 22, and with Num 1 below, 14 × 1 + 0 = 14.
                    DrawChipBox(commands, 10 * Num + (Num - 1) * 2, 4);
                    // The negative offsets put the box title above and left of the box's first
                    // cell.
                    commands.Draw(-2, -1.6f, @"コマンド");
                    // A column unit of 96 puts the second column of commands 96 units to the right
                    // of the first.
                    commands.SetUnit(96, 10);

                    commands.Draw(0, 0, @"たたかう");
                    commands.Draw(0, 1, @"くろまほう");
                    commands.Draw(0, 2, @"しろまほう");
                    commands.Draw(0, 3, @"アイテム");
                    commands.Draw(1, 0, @"ときまほう");
                    commands.Draw(1, 1, @"しょうかん");
                    commands.Draw(1, 2, @"ジャンプ");
                    commands.Draw(1, 3, @"かたな");
                }
                Num = 1;
                using (var autoablkty = fx.Relation(38, 34))
                {
                    DrawChipBox(autoablkty, 14 * Num + (Num - 1) * 2, 4);
                    autoablkty.Draw(-2, -1.6f, @"オートアビリティ");
                    autoablkty.SetUnit(24, 5);

                    autoablkty.Draw(0, 0, @"オートヘイスト");
                    autoablkty.Draw(0, 1, @"");
                    autoablkty.Draw(0, 2, @"");
                    autoablkty.Draw(0, 3, @"");
                }
            }
        }
    }
}
