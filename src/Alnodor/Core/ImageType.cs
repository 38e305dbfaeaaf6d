namespace Alnodor {
    /// <summary>
    /// イメージスプライトの種類
    /// </summary>
    public enum ImageType {
        /// <summary>
        /// 透過なし
        /// </summary>
        NoColorkey,

        /// <summary>
        /// 透過あり
        /// </summary>
        Colorkey,
    }
}
