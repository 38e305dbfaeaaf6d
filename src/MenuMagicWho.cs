/*
 * Builds the target picker for a spell, listing every party member with name, class, HP, MP and a
 * sprite. Right switches to targeting the whole party and Left back to one member; other presses
 * move a cursor with one entry per member. Paint marks the selection twice: through the sprite
 * frame and colour helpers, and through cursor arrows. With all members selected, the arrows blink
 * in turn.
 */
using System;
using System.Diagnostics;
using System.Linq;
using Alnodor;

namespace Scene
{
    class MenuMagicWho : Base, IScene
    {
        bool whoAll = false;
        Cursor who;
        Character ch;

        public MenuMagicWho(Character ch)
        {
            this.ch = ch;
            // The cursor is sized from the party count when the screen opens.
            who = new Cursor(Party.chars.Count);
        }

        public bool User()
        {
            switch (inp.Pressed.Button)
            {
                case Alnodor.Button.Right: whoAll = true; break;
                case Alnodor.Button.Left: whoAll = false; break;
                case Alnodor.Button.B: return false;
                default: who.Process(inp); break;
            }
            return true;
        }

        public void Paint()
        {
            var w = fx.Relation(2, 11);
            DrawChipBox(w, 54, 16);
            w.X += 2;
            w.Y += 2;

            for (int I = 0; I < Party.chars.Count; I++)
            {
                var C = Party.chars[I];
                // Each member's block starts 6 rows below the one before.
                var p = w.Relation(0, 0 + 6 * I);
                p.Draw(8, 0, C.name);
                p.Draw(8, 1, C.Class.Name);
                p.Draw(25, 0, @"HP");
                p.Draw(25, 1, @"MP");
                p.Draw(31, 0, @"{0,4}/{1,4}", C.Hitpoint, C.MaxHitpoint);
                p.Draw(31, 1, @"{0,4}/{1,4}", C.Magicpoint, C.MaxMagicpoint);
                
                // With whoAll set, every member counts as selected; otherwise only the one under
                // the cursor does.
                bool selected = whoAll || (int)who == I;
                peldaria.DrawSprite(war[C.num * 11 + selectedAnim(selected, I)], p.RelativeX(2), p.RelativeY(2), 64, selectedColor(selected, I));
            }
            // The text indent is undone and moved 2 more units left, so the arrows sit to the left
            // of the sprites.
            w.X -= 4;
            w.Y += 1;
            for (int I = 0; I < Party.chars.Count; I++)
            {
                // A row unit of 30 makes DrawCursor(w, I) step down one member block per index.
                w.SetUnit(0, 30);
                if (whoAll)
                {
                    if ((form.Frames + I) % 2 == 0) DrawCursor(w, I);
                }
                else if (I == (int)who) DrawCursor(w, I);
            }
        }
    }
}
