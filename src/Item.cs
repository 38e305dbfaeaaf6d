/*
 * Holds an item's data, with DB as a global registry keyed by name.
 */
using System.Collections.Generic;

/// <summary>
/// アイテム
/// </summary>
public class Item {
	public static Dictionary<string, Item>
		DB = new Dictionary<string, Item>();

	public ItemSubType
		SubType;
	public string
		Name;
	public int
		Price;
	public int
		PrimValue;	// 攻撃力・防御力など
	public int
		SubValue;	// 命中・回避など
	public string
		Text;
	public int
		amount;	// ふくろの中の個数

	/// <summary>
	/// 空きスロット
	/// </summary>
	public Item() {
		// An empty slot gets a non-null empty name.
		Name = "";
	}

	public Item(ItemSubType subType, string name, int price, int primValue, int subValue, string text) {
		SubType = subType;
		Name = name;
		Price = price;
		PrimValue = primValue;
		SubValue = subValue;
		Text = text;
	}

	public static void Regist(Item item) {
		// Dictionary.Add throws on a duplicate or null name, so each name can register only once.
		DB.Add(item.Name, item);
	}
}
