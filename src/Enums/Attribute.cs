using System;

/// <summary>
/// （ステータス）効果エレメント属性
/// </summary>
public enum Attribute {
	/// <summary>
	/// 影響なし
	/// </summary>
	無,
	/// <summary>
	/// 火
	/// </summary>
	火,
	/// <summary>
	/// 雷
	/// </summary>
	雷,
	/// <summary>
	/// 光
	/// </summary>
	光,
	/// <summary>
	/// 風
	/// </summary>
	風,
	/// <summary>
	/// 水
	/// </summary>
	水,
	/// <summary>
	/// 土
	/// </summary>
	土,
	/// <summary>
	/// 闇
	/// </summary>
	闇,
	/// <summary>
	/// 毒
	/// </summary>
	毒,
	/// <summary>
	/// 冷
	/// </summary>
	冷,
}
