/*
 * Builds the item screen, a two-column grid of the party's items under a header, a command row and
 * a description box. Cursor2D is 2 columns by 17 rows, and its Base value is the list index of the
 * first visible cell. Paint maps each visible cell to Party.items through Base and prints only
 * entries with a positive amount. B leaves only when the cursor does not use the press.
 */
using System;
using System.Diagnostics;
using System.Linq;
using Alnodor;

namespace Scene
{
    class MenuItem : Base, IScene
    {
        Cursor2D cursor;

        public MenuItem()
        {
            cursor = new Cursor2D(2, 17, Party.items.Capacity);
        }

        public bool User()
        {
            // When the cursor uses the press, the method returns at once, so B is only checked for
            // presses the cursor ignores.
            if (cursor.Process(inp)) return true;
            if (inp.Pressed.B) return false;
            return true;
        }

        public void Paint()
        {
            using (var item = fx.Relation(0, 0))
            {
                DrawChipBox(item, 8, 1);
                item.Draw(@"アイテム");
            }
            using (var yobi = fx.Relation(11, 0))
            {
                DrawChipBox(yobi, 47, 1);
                yobi.Draw(@"つかう　　せいとん　　だいじなもの");
            }
            using (var kyoyo = fx.Relation(0, 4))
            {
                DrawChipBox(kyoyo, 58, 2);
                kyoyo.Draw(@"「さいきょうの　ドラゴンを");
                kyoyo.Draw(@"　たおした　えいよを　あたえる」");
            }
            using (var inventory = fx.Relation(0, 10))
            {
                DrawChipBox(inventory, 58, 17);
                inventory.X += 2;
                inventory.SetUnit(240, 10);

                // The visible cell count is 2 × 17 = 34, whatever the length of the item list.
                int N = cursor.X.Count * cursor.Y.Count;
                for (var I = 0; I < N; I++)
                {
                    // The cell index is offset by Base; cell 5 with Base 10 shows item 15 in
                    // column 1, row 2.
                    var II = cursor.Base + I;
                    // Cells past the end of the list are skipped, and items with amount 0 leave
                    // their cell empty without shifting later items.
                    if (II < Party.items.Count)
                    {
                        var It = Party.items[II];
                        if (It.amount > 0)
                            inventory.Draw(I % 2, I / 2, Format(@"{0,-9}:{1,2}", It.Name, It.amount));
                    }
                }

                DrawCursor(inventory, cursor);
            }
        }
    }
}
