/*
 * Cycles an index through Party.chars, wrapping at both ends; Ref returns the character there.
 */
namespace Ut {
	class CharIndex
	{
		int index;
		public CharIndex(int index)
		{
			this.index = index;
		}
		public void Dec()
		{
			index = (index + Party.chars.Count - 1) % Party.chars.Count;
		}
		public void Inc()
		{
			index = (index + 1) % Party.chars.Count;
		}
		public Character Ref
		{
			get { return Party.chars[index]; }
		}
	}
}
