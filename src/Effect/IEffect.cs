using System.Collections.Generic;
using System.Collections;

namespace Effect {
	/// <summary>
	/// 画像を表示するクラスのインターフェース
	/// Paint 関数の中で画像が表示されるようにします
	/// </summary>
	interface IEffect {
		/// <summary>
		/// Each MoveNext advances the effect one step; Paint draws the state reached so far.
		/// </summary>
		IEnumerator GetIterator();
		void Paint();
	}
}
