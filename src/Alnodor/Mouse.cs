namespace Alnodor {
	/// <summary>
	/// マウス
	/// </summary>
	public class Mouse {
		public Mouse(Form form) {
		}
	}
}
