namespace Alnodor {
	/// <summary>
	/// 表示処理
	/// </summary>
	public delegate void PaintProc();

	/// <summary>
	/// 強制終了で呼ばれる物
	/// </summary>
	public delegate void FreeResource();

	/// <summary>
	/// return false でタスク切替
	/// (true で切り替わらない)
	/// </summary>
	public delegate bool UserProc();

	/// <summary>
	/// リソースを初期化する
	/// 内部のリソースはnullになってる
	/// </summary>
	public delegate void InitResource();
}
