namespace Alnodor {
    /// <summary>
    /// シーンを表す
    /// </summary>
    public interface IScene {
        /// <summary>
        /// ここでキー入力
        /// シーン切替を要求したい場合は Alnodor.RequestScene で登録する
        /// </summary>
        /// <returns></returns>
        bool User();

        /// <summary>
        /// ここで表示
        /// </summary>
        void Paint();
    }

    /// <summary>
    /// 拡張シーンにどこから来たかを教えるインターフェース
    /// </summary>
	public interface ISceneExBegin : IScene {
		/// <summary>
		/// 初めて呼ばれる
		/// </summary>
		void Begin();
	}

    /// <summary>
    /// 拡張シーンにどこへ行ったかを教えるインターフェース
    /// </summary>
	public interface ISceneExEnd : IScene {
		/// <summary>
		/// シーン処理のあと一度呼ばれる
		/// </summary>
		void End();
	}
}
