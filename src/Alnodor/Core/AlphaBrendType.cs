namespace Alnodor {
    /// <summary>
    /// アルファブレンドの種類
    /// </summary>
    public enum AlphaBrendType {
        /// <summary>
        /// 通常
        /// </summary>
        Normal,

        /// <summary>
        /// 反転
        /// </summary>
        Invert,

        /// <summary>
        /// 符号付き加算
        /// </summary>
        AddSigned,

        /// <summary>
        /// 符号付き加算×２
        /// </summary>
        AddSigned2X,

        /// <summary>
        /// 明度
        /// </summary>
        Brightness,

        /// <summary>
        /// 弱い塗り
        /// </summary>
        SoftBrend,

        /// <summary>
        /// 逆算
        /// </summary>
        Reverse,

        /// <summary>
        /// 逆算2
        /// </summary>
        Reverse2,

        /// <summary>
        /// D3DBLEND_INVSRCALPHA,D3DBLEND_SRCALPHA,D3DBLENDOP_SUBTRACT
        /// ※炎の出力
        /// </summary>
        Subtract,

        /// <summary>
        /// D3DBLEND_INVSRCALPHA,D3DBLEND_ONE,D3DBLENDOP_SUBTRACT
        /// ※GDI+のブレンドに近い
        /// </summary>
        A,

        /// <summary>
        /// D3DBLEND_ONE,D3DBLEND_INVSRCALPHA,D3DBLENDOP_MAX
        /// </summary>
        B,

        /// <summary>
        /// D3DBLEND_SRCALPHA,D3DBLEND_ONE,D3DBLENDOP_REVSUBTRACT
        /// </summary>
        C,

        /// <summary>
        /// D3DBLEND_SRCCOLOR,D3DBLEND_INVSRCCOLOR,D3DBLENDOP_MIN
        /// </summary>
        D,

        /// <summary>
        /// D3DBLEND_SRCCOLOR,D3DBLEND_INVSRCCOLOR,D3DBLENDOP_ADD
        /// ※呪文画面に使ってみたい
        /// </summary>
        E,
    }
}
