/*
 * Wrapping index over a fixed count, stepped by Inc and Dec or by Up/Down presses through Process,
 * and usable directly as an int index.
 */
namespace Alnodor
{
    public struct Cursor
    {
        private int count;
        private int pos;

        public int Count
        {
            get { return count; }
        }

        public int Pos
        {
            get { return pos; }
        }

        public static implicit operator int(Cursor c)
        {
            return c.pos;
        }

        public Cursor(int count)
        {
            this.count = count;
            pos = 0;
        }

        public void Inc()
        {
            // A zero count leaves pos at 0 and avoids a modulo by zero.
            if (count != 0)
            {
                pos = (pos + 1) % count;
            }
        }

        public void Dec()
        {
            if (count != 0)
            {
                // Adding count first keeps the value non-negative: with count 3, pos 0 becomes
                // (0+3-1)%3 = 2.
                pos = (pos + count - 1) % count;
            }
        }

        public bool Process(Input inp)
        {
            // Returns true whenever Up or Down is pressed, even when count is 0 and nothing moves.
            if(inp.Pressed.Up)
            {
                Dec();
                return true;
            }
            else if(inp.Pressed.Down)
            {
                Inc();
                return true;
            }
            return false;
        }
    }
}
