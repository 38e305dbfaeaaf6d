/*
 * Scrolling grid cursor: X and Y locate a cell inside a visible window, XB and YB offset that
 * window, and Index flattens them row-major. Process moves inside the window first, scrolls at an
 * edge, and wraps both when scrolling runs out.
 */
using Microsoft.DirectX.DirectInput;
using System;

namespace Alnodor {
    public struct Cursor2D {
        public Cursor X, Y, XB, YB;

        public Cursor2D(int w, int h) {
            this.X = new Cursor(w);
            this.Y = new Cursor(h);
            this.XB = new Cursor(0);
            this.YB = new Cursor(0);
        }

        public Cursor2D(int w, int h, int count)
        {
            this.X = new Cursor(w);
            this.Y = new Cursor(h);
            this.XB = new Cursor(0);
            // One YB position per scrollable row: count 20, w 4, h 3 gives 20/4-3+1 = 3 offsets.
            this.YB = new Cursor(count / w - h + 1);
        }

        public int Base {
            get {
                // With X.Count 4, YB 1, X 2 and Y 1, Index is 4+0+2+4 = 10.
                return X.Count * (int)YB + (int)XB;
            }
        }

        public int Index {
            get {
                return Base + (int)X + (int)Y * X.Count;
            }
        }

        public bool Process(Input inp)
        {
            Button btn = inp.Pressed.Button;

            switch(btn) {
            case Button.Up:
                if ((int)Y > 0)
                    Y.Dec();
                else if ((int)YB > 0)
                    YB.Dec();
                else
                {
                    // With no scroll left, both wrap to their last positions; a zero-count YB
                    // stays 0.
                    Y.Dec();
                    YB.Dec();
                }
                return true;

            case Button.Down:
                if ((int)Y + 1 < Y.Count)
                    Y.Inc();
                else if ((int)YB + 1 < YB.Count)
                    YB.Inc();
                else
                {
                    Y.Inc();
                    YB.Inc();
                }
                return true;

            case Button.Left:
                if ((int)X > 0)
                    X.Dec();
                else if ((int)XB > 0)
                    XB.Dec();
                else
                {
                    X.Dec();
                    XB.Dec();
                }
                return true;

            case Button.Right:
                // XB has count 0 from both constructors, so at the last column X wraps to 0.
                if ((int)X + 1 < X.Count)
                    X.Inc();
                else if ((int)XB + 1 < XB.Count)
                    XB.Inc();
                else
                {
                    X.Inc();
                    XB.Inc();
                }
                return true;
            }

            // Other buttons are left unhandled.
            return false;
        }
    }
}
