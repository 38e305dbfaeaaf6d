/*
 * Lists pad buttons after None; MaxButtons, placed last, equals the number of entries before it.
 */
namespace Alnodor {
	/// <summary>
	/// Button
	/// </summary>
	public enum Button {
		None,
		Up,
		Down,
		Left,
		Right,
		A,
		B,
		X,
		Y,
		L,
		R,
		Start,
		Select,
		MaxButtons,
	}
}
