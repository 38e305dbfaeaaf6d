namespace Alnodor {
    /// <summary>
    /// フォントのスタイル
    /// </summary>
    public enum FontStyle {
        /// <summary>
        /// 標準フォント
        /// </summary>
        Regular,

        /// <summary>
        /// 太字
        /// </summary>
        Bold,

        /// <summary>
        /// イタリック
        /// </summary>
        Italic,
    }
}
