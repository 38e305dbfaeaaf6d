/*
 * Builds the game's catalogs at startup. Init first fills the AnimPatterns fields, then registers
 * black, white and time spells through Magic.Regist, equipment through Item.Regist and jobs
 * through Class.Regist, in that order. Name literals are padded with ideographic spaces (U+3000)
 * so the tables line up in the source. Each registration helper trims that padding before passing
 * the name on, so registered names carry none of it. Equipment goes through the nested ItemDef
 * helper, which fixes one ItemSubType per using block so each Def call supplies only a name,
 * numbers and attributes.
 */
using System;

/// <summary>
/// Every member is static and Init is the only public method, so it is the way in. Calling Init a
/// second time would repeat every Regist call and every AnimPatterns assignment.
/// </summary>
public class Resource
{
        /// <summary>
        /// ブラック魔法の定義
        /// </summary>
        private static void BlackMagic()
        {
                // 威力付きの特殊魔法リストを用意しておく
                Status 延焼 = new Status { ブライン = 80 };
                // Each Status here is created fresh on every BlackMagic call and is handed to
                // _Magic as a trailing params argument. An object initializer sets only the
                // properties it names; the rest keep the values Status gives them by default.
                Status スタン = new Status { よろめき = 35 };
                Status スリプル = new Status { スリプル = 80 };
                Status サレンダー = new Status { ミニマム = 30 };
                Status トード = new Status { トード = 20 };
                Status フィアー = new Status { フィアー = 50 };
                // シェイド is one of two Status objects here that set two properties: スロウ = 10 and
                // ホールド = 70.
                Status シェイド = new Status { スロウ = 10, ホールド = 70 };
                Status コンフュ = new Status { コンフュ = 60 };
                Status ブレイク = new Status { ストーン = 60 };
                Status ポイズン = new Status { ポイズン = 60 };
                Status バイオ = new Status { ポイズン = 20 };
                // The other one is クラウダ, which sets ポイズン = 10 and 即死ガス = 15. It goes to the level
                // 5 spell of the same name.
                Status クラウダ = new Status { ポイズン = 10, 即死ガス = 15 };
                Status メルトン = new Status { 即死ガス = 10 };
                Status イレース = new Status { イレース = 80 };
                Status キル = new Status { キル = 80 };
                Status クエイク = new Status { 地割れ = 10 };
                Status デス = new Status { 即死 = 80 };

                // The fire, ice and lightning lines pass no Status and differ only in tier and
                // value. Value steps 10, 30, 50, 200 at levels 1, 3, 5, 6.
                _Magic(1, Attribute.火, MagicColor.赤, "ファイア", 10);
                _Magic(1, Attribute.冷, MagicColor.青, "ブリザド", 10);
                _Magic(1, Attribute.雷, MagicColor.緑, "サンダー", 10);
                // Spells and Status objects are paired by argument, not by variable name. This
                // spell gets 延焼, which sets ブライン = 80.
                _Magic(1, Attribute.闇, MagicColor.黒, "ブライン", 0, 延焼);
                _Magic(1, Attribute.闇, MagicColor.黒, "スタン\u3000", 0, スタン);
                // This spell has both a value (4) and a Status (ポイズン = 60). Compare バイオ, which has
                // value 40 and ポイズン = 20.
                _Magic(2, Attribute.毒, MagicColor.黒, "ポイズン", 4, ポイズン);
                _Magic(2, Attribute.無, MagicColor.黒, "スリプル", 0, スリプル);
                // ミニマム receives サレンダー, which sets ミニマム = 30.
                _Magic(2, Attribute.土, MagicColor.緑, "ミニマム", 0, サレンダー);
                _Magic(2, Attribute.闇, MagicColor.黒, "トード\u3000", 0, トード);
                _Magic(2, Attribute.闇, MagicColor.黒, "フィアー", 0, フィアー);
                _Magic(3, Attribute.火, MagicColor.赤, "ファイラ", 30);
                _Magic(3, Attribute.冷, MagicColor.青, "ブリザラ", 30);
                _Magic(3, Attribute.雷, MagicColor.緑, "サンダラ", 30);
                _Magic(3, Attribute.闇, MagicColor.黒, "シェイド", 10, シェイド);
                _Magic(3, Attribute.風, MagicColor.黒, "コンフュ", 0, コンフュ);
                // ドレイン passes no Status, so the params array reaching Magic.Regist is empty.
                _Magic(4, Attribute.闇, MagicColor.黒, "ドレイン", 0);
                _Magic(4, Attribute.光, MagicColor.黒, "ブレイク", 0, ブレイク);
                _Magic(4, Attribute.毒, MagicColor.黒, "バイオ\u3000", 40, バイオ);
                _Magic(4, Attribute.闇, MagicColor.黒, "イレース", 0, イレース);
                // Two padding characters bring キル up to four columns. Both are trimmed away before
                // registration.
                _Magic(4, Attribute.闇, MagicColor.黒, "キル\u3000\u3000", 0, キル);
                _Magic(5, Attribute.火, MagicColor.赤, "ファイガ", 50);
                _Magic(5, Attribute.冷, MagicColor.青, "ブリザガ", 50);
                _Magic(5, Attribute.雷, MagicColor.緑, "サンダガ", 50);
                // This spell combines value 50 with a Status (地割れ = 10), like クラウダ on the next
                // line.
                _Magic(5, Attribute.光, MagicColor.青, "クエイク", 50, クエイク);
                _Magic(5, Attribute.毒, MagicColor.黒, "クラウダ", 50, クラウダ);
                _Magic(6, Attribute.火, MagicColor.赤, "フレア\u3000", 200);
                _Magic(6, Attribute.冷, MagicColor.青, "フリーズ", 200);
                _Magic(6, Attribute.雷, MagicColor.緑, "コメット", 200);
                // デス has value 0 and takes its effect only from the デス Status (即死 = 80).
                _Magic(6, Attribute.闇, MagicColor.黒, "デス\u3000\u3000", 0, デス);
                // メルトン likewise has value 0 and carries 即死ガス = 10.
                _Magic(6, Attribute.毒, MagicColor.青, "メルトン", 0, メルトン);
        }

        /// <summary>
        /// ホワイト魔法の定義
        /// </summary>
        private static void WhiteMagic()
        {
                // ホワイトマジック
                _Magic(1, Attribute.光, MagicColor.白, "ケアル\u3000", 0);
                // Every white spell passes value 0 and no Status, so only level, attribute, color
                // and the trimmed name vary. There are five spells per level from 1 to 6.
                _Magic(1, Attribute.風, MagicColor.緑, "エアロ\u3000", 0);
                _Magic(1, Attribute.光, MagicColor.赤, "トーチ\u3000", 0);
                _Magic(1, Attribute.水, MagicColor.白, "ブライナ", 0);
                _Magic(1, Attribute.光, MagicColor.白, "ディア\u3000", 0);
                _Magic(2, Attribute.光, MagicColor.緑, "ライブラ", 0);
                _Magic(2, Attribute.土, MagicColor.白, "プロテス", 0);
                _Magic(2, Attribute.光, MagicColor.白, "シェル\u3000", 0);
                _Magic(2, Attribute.水, MagicColor.白, "ポイゾナ", 0);
                _Magic(2, Attribute.光, MagicColor.白, "ライト\u3000", 0);
                _Magic(3, Attribute.光, MagicColor.白, "ケアルラ", 0);
                _Magic(3, Attribute.風, MagicColor.緑, "エアロラ", 0);
                _Magic(3, Attribute.火, MagicColor.赤, "ストライ", 0);
                _Magic(3, Attribute.水, MagicColor.白, "ストナ\u3000", 0);
                _Magic(3, Attribute.光, MagicColor.白, "ダディア", 0);
                _Magic(4, Attribute.光, MagicColor.白, "リジェネ", 0);
                _Magic(4, Attribute.土, MagicColor.白, "レイズ\u3000", 0);
                _Magic(4, Attribute.光, MagicColor.緑, "ブリンク", 0);
                _Magic(4, Attribute.火, MagicColor.赤, "バーサク", 0);
                _Magic(4, Attribute.光, MagicColor.白, "ブライト", 0);
                _Magic(5, Attribute.光, MagicColor.白, "ケアルガ", 0);
                _Magic(5, Attribute.風, MagicColor.緑, "エアロガ", 0);
                _Magic(5, Attribute.土, MagicColor.白, "アレイズ", 0);
                _Magic(5, Attribute.水, MagicColor.白, "エスナ\u3000", 0);
                _Magic(5, Attribute.光, MagicColor.白, "ガディア", 0);
                _Magic(6, Attribute.土, MagicColor.白, "リレイズ", 0);
                _Magic(6, Attribute.光, MagicColor.白, "フルケア", 0);
                _Magic(6, Attribute.風, MagicColor.緑, "トルネド", 0);
                _Magic(6, Attribute.土, MagicColor.白, "シールド", 0);
                _Magic(6, Attribute.光, MagicColor.白, "ホーリー", 0);
        }

        /// <summary>
        /// タイムマジックの定義
        /// </summary>
        private static void TimeMagic()
        {
                // タイムマジック
                _Magic(1, Attribute.土, MagicColor.黒, "グラビデ", 0);
                // Time spells follow the same shape as white spells: value 0, no Status. There are
                // four per level from 1 to 6.
                _Magic(1, Attribute.水, MagicColor.黒, "スロウ\u3000", 0);
                _Magic(1, Attribute.光, MagicColor.白, "エスケプ", 0);
                _Magic(1, Attribute.風, MagicColor.緑, "レビテト", 0);
                _Magic(2, Attribute.風, MagicColor.緑, "サイトロ", 0);
                _Magic(2, Attribute.風, MagicColor.白, "ヘイスト", 0);
                _Magic(2, Attribute.光, MagicColor.黒, "テレポ\u3000", 0);
                _Magic(2, Attribute.水, MagicColor.黒, "スロウナ", 0);
                _Magic(3, Attribute.土, MagicColor.黒, "グラビラ", 0);
                _Magic(3, Attribute.水, MagicColor.黒, "ラスロウ", 0);
                _Magic(3, Attribute.光, MagicColor.黒, "ダテレポ", 0);
                _Magic(3, Attribute.風, MagicColor.緑, "レビテガ", 0);
                _Magic(4, Attribute.土, MagicColor.緑, "クラック", 0);
                _Magic(4, Attribute.水, MagicColor.黒, "スロウガ", 0);
                _Magic(4, Attribute.冷, MagicColor.黒, "ストップ", 0);
                _Magic(4, Attribute.無, MagicColor.赤, "ほげほげ", 0);
                _Magic(5, Attribute.土, MagicColor.黒, "グラビガ", 0);
                _Magic(5, Attribute.風, MagicColor.白, "ヘイスガ", 0);
                _Magic(5, Attribute.光, MagicColor.緑, "バニシュ", 0);
                _Magic(5, Attribute.土, MagicColor.黒, "オールド", 0);
                _Magic(6, Attribute.闇, MagicColor.黒, "デジョン", 0);
                _Magic(6, Attribute.光, MagicColor.黒, "クイック", 0);
                _Magic(6, Attribute.風, MagicColor.緑, "エコウ\u3000", 0);
                _Magic(6, Attribute.雷, MagicColor.緑, "コメテオ", 0);
        }

        /// <summary>
        /// 魔法を登録する
        /// </summary>
	private static void _Magic( int level, Attribute attribute, MagicColor color, string name, int value, params object[] args )
	{
                Magic.Regist(level, attribute, color, name.Trim(), value, args);
	}



	/// <summary>
	/// 初期化を行う
	/// </summary>
	public static void Init()
	{
                // InitAnim assigns nine AnimPatterns fields, each a new AnimPattern built from
                // chained Add calls on integer pairs. Each assignment is parenthesised so the
                // chain runs on the instance just stored in the field. ワッショイSlow repeats the pairs
                // of ワッショイ with the second number raised from 7 to 28.
                Resource.InitAnim();

		// 魔法定義
                Resource.BlackMagic();
                // Within each table Regist is called in source order, level 1 first. The black,
                // white and time calls run one after another.
                Resource.WhiteMagic();
                Resource.TimeMagic();

                // Equipment is registered after all spells, and before jobs.
                Resource.Weapon();
                // Jobs are registered last.
                Resource.ClassDef();
	}

        /// <summary>
        /// Binds one ItemSubType to a batch of Def calls. Dispose does nothing, so each using block
        /// only limits the helper's scope to one subtype.
        /// </summary>
        private class ItemDef : IDisposable
        {
                /// <summary>
                /// This is set once in the constructor and stamped onto every Item that this
                /// instance registers.
                /// </summary>
                private ItemSubType wtype;
                public void Dispose() { }
                public ItemDef(ItemSubType wtype)
                {
                        this.wtype = wtype;
                }
                public void Def(string name, int price, int primvalue, int subvalue, params ItemAttribute[] attributes)
                {
                        Item.Regist(new Item(wtype, name.Trim(), price, primvalue, subvalue, ""));
                }
                /// <summary>
                /// This overload lets a call pass a shared ItemAttribute[] followed by single
                /// attributes, as in ミスリル plus 特効_水棲 for ミスリルハンマー. A call passing only an array,
                /// such as ミスリルソード, binds to the first overload, because C# prefers a params method
                /// in its normal form over one in expanded form.
                /// </summary>
                public void Def(string name, int price, int primvalue, int subvalue, ItemAttribute[] attributes1, params ItemAttribute[] attributes2)
                {
                        Item.Regist(new Item(wtype, name.Trim(), price, primvalue, subvalue, ""));
                }
        }

        /// <summary>
        /// Defines the three attribute arrays used by several items, then opens one using block per
        /// subtype. Every price argument here is 0.
        /// </summary>
        private static void Weapon()
        {
                // This array is reused by the ミスリル sword, spear, hammer, shield, helm, armour and
                // gauntlets, and also by ぎんのゆみや.
                ItemAttribute[] ミスリル = new ItemAttribute[] { ItemAttribute.特効_アンデッド };
                // Holds 火半減, 氷半減 and 雷半減. It is used by ドラゴンシールド and ドラゴンメイル.
                ItemAttribute[] 三属性半減 = new ItemAttribute[] { ItemAttribute.火半減, ItemAttribute.氷半減, ItemAttribute.雷半減, };
                // Despite its name, this array holds the three 弱耐性 attributes. It is used by the
                // クリスタル shield, helm and armour.
                ItemAttribute[] ドラゴンシールド = new ItemAttribute[] { ItemAttribute.火弱耐性, ItemAttribute.氷弱耐性, ItemAttribute.雷弱耐性, };

                using (ItemDef 剣 = new ItemDef(ItemSubType.剣))
                {
                        // Among swords, primvalue rises from 25 to 73 down the list while subvalue
                        // stays at 80.
                        剣.Def("ロングソード\u3000\u3000", 0, 25, 80);
                        剣.Def("サラマンドソード", 0, 29, 80, ItemAttribute.火);
                        剣.Def("ミスリルソード\u3000", 0, 33, 80, ミスリル);
                        剣.Def("さんごのつるぎ\u3000", 0, 36, 80, ItemAttribute.雷);
                        剣.Def("こだいのつるぎ\u3000", 0, 37, 80, ItemAttribute.追加オールド);
                        剣.Def("ねむりのけん\u3000\u3000", 0, 39, 80, ItemAttribute.追加スリプル);
                        剣.Def("ルーンブレイド\u3000", 0, 43, 80, ItemAttribute.MPクリティカル);
                        剣.Def("フレイムタン\u3000\u3000", 0, 47, 80, ItemAttribute.火);
                        剣.Def("アイスブランド\u3000", 0, 50, 80, ItemAttribute.氷);
                        剣.Def("ブラッドソード\u3000", 0, 55, 80, ItemAttribute.HP吸収);
                        剣.Def("ディフェンダー\u3000", 0, 61, 80, ItemAttribute.ブロッキング);
                        剣.Def("エクスカリバー\u3000", 0, 70, 80, ItemAttribute.特効_アンデッド);
                        剣.Def("エンハンスソード", 0, 73, 80);
                        // アルテマウエポン is the one sword that breaks the pattern, with primvalue 0 and
                        // subvalue 255.
                        剣.Def("アルテマウエポン", 0, 0, 255, ItemAttribute.HP比例ダメージ);
                }

                using (ItemDef 短剣 = new ItemDef(ItemSubType.ダガー))
                {
                        // From daggers through instruments, every weapon passes primvalue 75 and
                        // subvalue 80. Within those blocks, only the names and attributes
                        // distinguish items.
                        短剣.Def("ナイフ\u3000\u3000\u3000\u3000\u3000", 0, 75, 80);
                        短剣.Def("ダガー\u3000\u3000\u3000\u3000\u3000", 0, 75, 80);
                        短剣.Def("メイジマッシャー", 0, 75, 80, ItemAttribute.追加サイレス);
                        短剣.Def("エアナイフ\u3000\u3000\u3000", 0, 75, 80, ItemAttribute.風);
                        短剣.Def("マンイーター\u3000\u3000", 0, 75, 80, ItemAttribute.特効_人);
                        短剣.Def("サスケの刀\u3000\u3000\u3000", 0, 75, 80, ItemAttribute.ブロッキング);
                }

                using (ItemDef 刀 = new ItemDef(ItemSubType.刀))
                {
                        刀.Def("しらなみ\u3000\u3000\u3000\u3000", 0, 75, 80);
                        刀.Def("くろふね\u3000\u3000\u3000\u3000", 0, 75, 80);
                        刀.Def("こてつ\u3000\u3000\u3000\u3000\u3000", 0, 75, 80);
                        刀.Def("きくいちもんじ\u3000", 0, 75, 80);
                        // Several single attributes arrive as one params array through the first
                        // overload.
                        刀.Def("かぜきりのやいば", 0, 75, 80, ItemAttribute.風, ItemAttribute.追加エアロラ);
                        刀.Def("むらまさ\u3000\u3000\u3000\u3000", 0, 75, 80, ItemAttribute.高いクリット率);
                        刀.Def("まさむね\u3000\u3000\u3000\u3000", 0, 75, 80, ItemAttribute.さきがけ, ItemAttribute.ヘイスト);
                        刀.Def("らせつ\u3000\u3000\u3000\u3000\u3000", 0, 75, 80);
                }

                using (ItemDef 槍 = new ItemDef(ItemSubType.槍))
                {
                        槍.Def("スピア\u3000\u3000\u3000\u3000\u3000", 0, 75, 80);
                        槍.Def("トライデント\u3000\u3000", 0, 75, 80);
                        槍.Def("ミスリルスピア\u3000", 0, 75, 80, ミスリル);
                        槍.Def("ウィンドスピア\u3000", 0, 75, 80, ItemAttribute.風);
                        槍.Def("アイスジャベリン", 0, 75, 80, ItemAttribute.氷, ItemAttribute.追加ブリザラ);
                        槍.Def("ホーリーランス\u3000", 0, 75, 80, ItemAttribute.光);
                        槍.Def("ひりゅうのやり\u3000", 0, 75, 80, ItemAttribute.特効_竜);
                        槍.Def("ツインランサー\u3000", 0, 75, 80, ItemAttribute.二回攻撃);
                }

                using (ItemDef 斧 = new ItemDef(ItemSubType.斧))
                {
                        斧.Def("バトルアクス\u3000\u3000", 0, 75, 80, ItemAttribute.特効_水棲);
                        斧.Def("ウォーハンマー\u3000", 0, 75, 80, ItemAttribute.特効_水棲);
                        // This call passes an array followed by a single attribute, which only the
                        // second overload accepts.
                        斧.Def("ミスリルハンマー", 0, 75, 80, ミスリル, ItemAttribute.特効_水棲);
                        斧.Def("だいちのハンマー", 0, 75, 80, ItemAttribute.特効_水棲, ItemAttribute.土, ItemAttribute.たまに地震);
                        斧.Def("ルーンアクス\u3000\u3000", 0, 75, 80, ItemAttribute.特効_水棲, ItemAttribute.MPクリティカル);
                        斧.Def("きょじんのおの\u3000", 0, 75, 80, ItemAttribute.特効_水棲);
                }

                // The subtype comes from the constructor argument, not the variable name. Items in
                // this block are registered under ItemSubType.ロッド.
                using (ItemDef 杖 = new ItemDef(ItemSubType.ロッド))
                {
                        杖.Def("ロッド\u3000\u3000\u3000\u3000\u3000", 0, 75, 80);
                        杖.Def("ほのおのロッド\u3000", 0, 75, 80, ItemAttribute.火, ItemAttribute.火アップ, ItemAttribute.ファイガ, ItemAttribute.火半減);
                        杖.Def("こおりのロッド\u3000", 0, 75, 80, ItemAttribute.氷, ItemAttribute.氷アップ, ItemAttribute.ブリザガ, ItemAttribute.氷半減);
                        杖.Def("かみなりのロッド", 0, 75, 80, ItemAttribute.雷, ItemAttribute.雷アップ, ItemAttribute.サンダガ, ItemAttribute.雷半減);
                        杖.Def("ポイズンロッド\u3000", 0, 75, 80, ItemAttribute.毒, ItemAttribute.毒アップ, ItemAttribute.バイオガ, ItemAttribute.毒無効);
                        杖.Def("ウィザードロッド", 0, 75, 80, ItemAttribute.火アップ, ItemAttribute.氷アップ, ItemAttribute.雷アップ, ItemAttribute.毒アップ, ItemAttribute.闇アップ);
                        杖.Def("リリスのロッド\u3000", 0, 75, 80, ItemAttribute.闇アップ, ItemAttribute.MP吸収, ItemAttribute.闇半減);
                        杖.Def("あんこくのロッド", 0, 75, 80, ItemAttribute.毒アップ, ItemAttribute.闇アップ, ItemAttribute.闇半減);
                        杖.Def("ヘラのロッド\u3000\u3000", 0, 75, 80, ItemAttribute.風弱耐性, ItemAttribute.水弱耐性, ItemAttribute.光弱耐性, ItemAttribute.闇弱耐性);
                }

                // In the same way, these items go under ItemSubType.杖, even though the variable is
                // named ロッド.
                using (ItemDef ロッド = new ItemDef(ItemSubType.杖))
                {
                        ロッド.Def("いやしのつえ\u3000\u3000", 0, 75, 80, ItemAttribute.追加いやしのつえ);
                        ロッド.Def("だいちのつえ\u3000\u3000", 0, 75, 80, ItemAttribute.土, ItemAttribute.土アップ, ItemAttribute.土半減);
                        ロッド.Def("みずのつえ\u3000\u3000\u3000", 0, 75, 80, ItemAttribute.水, ItemAttribute.水アップ, ItemAttribute.水半減);
                        ロッド.Def("かぜのつえ\u3000\u3000\u3000", 0, 75, 80, ItemAttribute.風, ItemAttribute.風アップ, ItemAttribute.風半減);
                        ロッド.Def("ちからのつえ\u3000\u3000", 0, 75, 80, ItemAttribute.ストライ);
                        ロッド.Def("けんじゃのつえ\u3000", 0, 75, 80, ItemAttribute.土アップ, ItemAttribute.水アップ, ItemAttribute.風アップ, ItemAttribute.光アップ);
                        ロッド.Def("ひかりのつえ\u3000\u3000", 0, 75, 80, ItemAttribute.光, ItemAttribute.光アップ, ItemAttribute.光無効);
                }

                using (ItemDef 弓 = new ItemDef(ItemSubType.弓))
                {
                        弓.Def("ぎんのゆみや\u3000\u3000", 0, 75, 80, ミスリル);
                        弓.Def("ほのおのゆみや\u3000", 0, 75, 80, ItemAttribute.火);
                        弓.Def("こおりのゆみや\u3000", 0, 75, 80, ItemAttribute.氷);
                        弓.Def("かみなりのゆみや", 0, 75, 80, ItemAttribute.雷);
                        弓.Def("はやてのゆみや\u3000", 0, 75, 80, ItemAttribute.風, ItemAttribute.たまに乱れ射ち);
                        弓.Def("くらやみのゆみや", 0, 75, 80, ItemAttribute.追加ブライン);
                        弓.Def("キラーボウ\u3000\u3000\u3000", 0, 75, 80);
                        弓.Def("よいちのゆみ\u3000\u3000", 0, 75, 80);
                        弓.Def("アルテミスのゆみ", 0, 75, 80);
                }

                using (ItemDef ムチ = new ItemDef(ItemSubType.ムチ))
                {
                        ムチ.Def("いましめのムチ\u3000", 0, 75, 80, ItemAttribute.光);
                        ムチ.Def("ビーストキラー\u3000", 0, 75, 80, ItemAttribute.特効_獣);
                        ムチ.Def("ファイアビュート", 0, 75, 80, ItemAttribute.火);
                        ムチ.Def("りゅうのひげ\u3000\u3000", 0, 75, 80, ItemAttribute.特効_竜, ItemAttribute.火弱耐性);
                }

                using (ItemDef 楽器1 = new ItemDef(ItemSubType.竪琴))
                {
                        楽器1.Def("ぎんのたてごと\u3000", 0, 75, 80, ItemAttribute.特効_アンデッド);
                        楽器1.Def("ゆめのたてごと\u3000", 0, 75, 80);
                        楽器1.Def("ラミアのたてごと", 0, 75, 80, ItemAttribute.追加コンフュ);
                        楽器1.Def("ヘルメスのハープ", 0, 75, 80);
                        楽器1.Def("アポロンのハープ", 0, 75, 80);
                }

                using (ItemDef 楽器2 = new ItemDef(ItemSubType.ベル))
                {
                        楽器2.Def("だいちのベル\u3000\u3000", 0, 75, 80, ItemAttribute.たまに地震, ItemAttribute.土アップ, ItemAttribute.土半減, ItemAttribute.水弱耐性, ItemAttribute.風弱耐性);
                        楽器2.Def("みずうみのベル\u3000", 0, 75, 80, ItemAttribute.たまに津波, ItemAttribute.水アップ, ItemAttribute.水半減, ItemAttribute.土弱耐性, ItemAttribute.風弱耐性);
                        楽器2.Def("あらしのベル\u3000\u3000", 0, 75, 80, ItemAttribute.たまに竜巻, ItemAttribute.風アップ, ItemAttribute.風半減, ItemAttribute.土弱耐性, ItemAttribute.水弱耐性);
                        楽器2.Def("ルーンのベル\u3000\u3000", 0, 75, 80, ItemAttribute.MPクリティカル);
                }

                using (ItemDef 盾 = new ItemDef(ItemSubType.盾))
                {
                        // Shields, helmets, armour, clothes, robes, gauntlets and accessories all
                        // pass primvalue 80 and subvalue 50.
                        盾.Def("かわのたて\u3000\u3000\u3000", 0, 80, 50);
                        盾.Def("ブロンズシールド", 0, 80, 50, ItemAttribute.雷弱耐性);
                        盾.Def("アイアンシールド", 0, 80, 50, ItemAttribute.火弱耐性);
                        盾.Def("ミスリルシールド", 0, 80, 50, ミスリル);
                        盾.Def("ダイアのたて\u3000\u3000", 0, 80, 50, ItemAttribute.雷半減, ItemAttribute.光弱耐性);
                        盾.Def("アイスシールド\u3000", 0, 80, 50, ItemAttribute.氷半減, ItemAttribute.風弱耐性);
                        盾.Def("フレイムシールド", 0, 80, 50, ItemAttribute.火半減, ItemAttribute.水半減);
                        盾.Def("イージスのたて\u3000", 0, 80, 50, ItemAttribute.毒無効, ItemAttribute.闇半減, ItemAttribute.火弱耐性, ItemAttribute.氷弱耐性, ItemAttribute.雷弱耐性);
                        盾.Def("ドラゴンシールド", 0, 80, 50, 三属性半減);
                        // This call pairs the ドラゴンシールド array with たまに半減, so it goes through the
                        // second overload.
                        盾.Def("クリスタルのたて", 0, 80, 50, ドラゴンシールド, ItemAttribute.たまに半減);
                }

                using (ItemDef マント = new ItemDef(ItemSubType.マント))
                {
                        // The first three cloaks pass 0 for both numbers. Only エルフのマント on the last
                        // line passes 5 and 50.
                        マント.Def("あらしのマント\u3000", 0, 0, 0, ItemAttribute.水弱耐性, ItemAttribute.風半減, ItemAttribute.雷半減);
                        マント.Def("たびびとのマント", 0, 0, 0, ItemAttribute.水弱耐性, ItemAttribute.風弱耐性);
                        マント.Def("まもりのマント\u3000", 0, 0, 0, ItemAttribute.たまに半減);
                        マント.Def("エルフのマント\u3000", 0, 5, 50, ItemAttribute.すばやさ_小);
                }

                using (ItemDef 頭 = new ItemDef(ItemSubType.帽子))
                {
                        頭.Def("かわのぼうし\u3000\u3000", 0, 80, 50);
                        頭.Def("はねつきぼうし\u3000", 0, 80, 50, ItemAttribute.すばやさ_小);
                        頭.Def("きんのかみかざり", 0, 80, 50, ItemAttribute.MP消費減少);
                }
                using (ItemDef 魔法頭 = new ItemDef(ItemSubType.魔法帽子))
                {
                        魔法頭.Def("さんかくぼうし\u3000", 0, 80, 50, ItemAttribute.まりょく_小);
                        魔法頭.Def("しさいのぼうし\u3000", 0, 80, 50, ItemAttribute.まりょく_小, ItemAttribute.闇弱耐性);
                        魔法頭.Def("まどうしのぼうし", 0, 80, 50, ItemAttribute.まりょく_中);
                        魔法頭.Def("サークレット\u3000\u3000", 0, 80, 50, ItemAttribute.まりょく_大);
                        // This call passes one attribute holding ItemAttribute's default value, so
                        // the attributes array has one element rather than none.
                        魔法頭.Def("やまびこのぼうし", 0, 80, 50, default(ItemAttribute));
                        // リボン has its own numbers, 0 and 10, instead of the 80 and 50 used by the
                        // rest of this block.
                        魔法頭.Def("リボン\u3000\u3000\u3000\u3000\u3000", 0, 0, 10, ItemAttribute.たまに無効, ItemAttribute.変化無効, ItemAttribute.弱化無効);
                }

                using (ItemDef かぶと = new ItemDef(ItemSubType.兜))
                {
                        かぶと.Def("ブロンズヘルム\u3000", 0, 80, 50);
                        かぶと.Def("アイアンヘルム\u3000", 0, 80, 50);
                        かぶと.Def("ミスリルヘルム\u3000", 0, 80, 50, ミスリル);
                        かぶと.Def("ダイヤのかぶと\u3000", 0, 80, 50, ItemAttribute.雷半減);
                        // This helm takes the ドラゴンシールド array, the same as クリスタルのたて.
                        かぶと.Def("クリスタルヘルム", 0, 80, 50, ドラゴンシールド);
                }

                using (ItemDef 防具 = new ItemDef(ItemSubType.鎧))
                {
                        防具.Def("かわのよろい\u3000\u3000", 0, 80, 50);
                        防具.Def("ブロンズアーマー", 0, 80, 50);
                        防具.Def("アイアンアーマー", 0, 80, 50);
                        防具.Def("ミスリルアーマー", 0, 80, 50, ミスリル);
                        防具.Def("ダイヤのよろい\u3000", 0, 80, 50);
                        防具.Def("ドラゴンメイル\u3000", 0, 80, 50, 三属性半減);
                        // This call combines the array with 変化無効, which needs the second overload.
                        防具.Def("クリスタルメイル", 0, 80, 50, ドラゴンシールド, ItemAttribute.変化無効);
                }

                using (ItemDef 服 = new ItemDef(ItemSubType.服))
                {
                        服.Def("かわのふく\u3000\u3000\u3000", 0, 80, 50);
                        服.Def("もめんのローブ\u3000", 0, 80, 50);
                        服.Def("きぬのローブ\u3000\u3000", 0, 80, 50);
                        服.Def("しじんのふく\u3000\u3000", 0, 80, 50, ItemAttribute.歌アップ);
                        服.Def("だいちのころも\u3000", 0, 80, 50, ItemAttribute.まりょく_小, ItemAttribute.土半減, ItemAttribute.土アップ);
                }
                using (ItemDef ローブ = new ItemDef(ItemSubType.ローブ))
                {
                        ローブ.Def("くろのローブ\u3000\u3000", 0, 80, 50, ItemAttribute.まりょく_大, ItemAttribute.火アップ, ItemAttribute.氷アップ, ItemAttribute.雷アップ);
                        ローブ.Def("しろのローブ\u3000\u3000", 0, 80, 50, ItemAttribute.まりょく_大, ItemAttribute.水アップ, ItemAttribute.土アップ, ItemAttribute.風アップ, ItemAttribute.光アップ);
                        ローブ.Def("やみのローブ\u3000\u3000", 0, 80, 50, ItemAttribute.まりょく_大, ItemAttribute.毒アップ, ItemAttribute.土アップ, ItemAttribute.闇アップ);
                }

                using (ItemDef 腕 = new ItemDef(ItemSubType.小手))
                {
                        腕.Def("せいどうのこて\u3000", 0, 80, 50, ItemAttribute.ちから_小);
                        腕.Def("てつのこて\u3000\u3000\u3000", 0, 80, 50, ItemAttribute.ちから_小);
                        腕.Def("ミスリルのこて\u3000", 0, 80, 50, ミスリル, ItemAttribute.ちから_小);
                        // Three single attributes are passed here, with no shared array.
                        腕.Def("きょじんのこて\u3000", 0, 80, 50, ItemAttribute.ちから_大, ItemAttribute.変化無効, ItemAttribute.ギガント);
                }

                using (ItemDef 装飾 = new ItemDef(ItemSubType.アクセサリー))
                {
                        装飾.Def("まもりのゆびわ\u3000", 0, 80, 50, ItemAttribute.オートシェル, ItemAttribute.オートプロテス, ItemAttribute.たまに半減);
                        装飾.Def("ダイヤのうでわ\u3000", 0, 80, 50, ItemAttribute.雷半減);
                        装飾.Def("ほのおのゆびわ\u3000", 0, 80, 50, ItemAttribute.火無効, ItemAttribute.水半減, ItemAttribute.氷半減);
                        装飾.Def("さんごのゆびわ\u3000", 0, 80, 50, ItemAttribute.特効_水棲, ItemAttribute.水無効, ItemAttribute.火半減);
                        装飾.Def("ひょうがのゆびわ", 0, 80, 50, ItemAttribute.氷無効, ItemAttribute.風半減);
                        装飾.Def("リフレクトリング", 0, 80, 50, ItemAttribute.オートリフレク);
                }

                using (ItemDef 靴 = new ItemDef(ItemSubType.靴))
                {
                        // Both boots pass 0 for primvalue and subvalue.
                        靴.Def("エルメスのくつ\u3000", 0, 0, 0, ItemAttribute.オートヘイスト);
                        靴.Def("りゅうきしのくつ", 0, 0, 0, ItemAttribute.ジャンプ可能);
                }
        }

	/// <summary>
	/// Registers 24 jobs, ordered by fight from 3 down to -3 and, within equal fight, by good
	/// descending. For example, the three jobs with fight 3 have good 1, 0 and -1.
	/// </summary>
	private static void ClassDef()
	{
		// The name is trimmed in _Class, so りゅうきし is registered without its two padding
		// characters.
		_Class( "りゅうきし\u3000\u3000", 6, 3, 1 );
		_Class( "さむらい\u3000\u3000\u3000", 6, 3, 0 );
		_Class( "バイキング\u3000\u3000", 6, 3, -1 );
		_Class( "パラディン\u3000\u3000", 6, 2, 2 );
		_Class( "ぶとうか\u3000\u3000\u3000", 2, 2, 1 );
		// せんし is the only job with face 0.
		_Class( "せんし\u3000\u3000\u3000\u3000", 0, 2, -1 );
		_Class( "あんこくきし\u3000", 7, 2, -2 );
		_Class( "まほうけんし\u3000", 10, 1, 1 );
		_Class( "かりゅうど\u3000\u3000", 10, 1, 0 );
		_Class( "シーフ\u3000\u3000\u3000\u3000", 1, 1, -1 );
		_Class( "にんじゃ\u3000\u3000\u3000", 6, 1, -2 );
		_Class( "あかまどうし\u3000", 3, 0, 0 );
		_Class( "くすりし\u3000\u3000\u3000", 3, -1, 2 );
		_Class( "ぎんゆうしじん", 3, -1, 1 );
		_Class( "がくしゃ\u3000\u3000\u3000", 3, -1, 0 );
		_Class( "おどりこ\u3000\u3000\u3000", 3, -1, -1 );
		// From here on, each call passes default(ClassSpec), so specs has one element. Every
		// earlier call leaves specs empty.
		_Class( "しろまどうし\u3000", 4, -2, 2, default(ClassSpec) );
		_Class( "ふうすいし\u3000\u3000", 8, -2, 1, default(ClassSpec) );
		_Class( "げんじゅつし\u3000", 9, -2, 0, default(ClassSpec) );
		_Class( "くろまどうし\u3000", 5, -2, -1, default(ClassSpec) );
		_Class( "やみまどうし\u3000", 10, -2, -2, default(ClassSpec) );
		_Class( "けんじゃ\u3000\u3000\u3000", 10, -3, 1, default(ClassSpec) );
		_Class( "しょうかんし\u3000", 10, -3, 0, default(ClassSpec) );
		_Class( "ときまどうし\u3000", 10, -3, -1, default(ClassSpec) );
	}
	/// <summary>
	/// 職業を登録する
	/// </summary>
	private static void _Class( string name, int face, int fight, int good, params ClassSpec[] specs )
	{
		// This trims the U+3000 padding and forwards the arguments, with the specs array
		// unchanged, to Class.Regist.
		Class.Regist( name.Trim(), face, fight, good, specs );
	}

	/// <summary>
	/// アニメーションを初期化する
	/// </summary>
	private static void InitAnim()
	{
		(AnimPatterns.武器攻撃One = new AnimPattern())
			.Add( 3, 4 ).Add( 4, 4 );
		(AnimPatterns.武器攻撃 = new AnimPattern())
			.Add( 3, 3 ).Add( 4, 3 )
			.Add( 3, 3 ).Add( 4, 3 )
			.Add( 3, 3 ).Add( 4, 3 )
			.Add( 0, 50 );
		(AnimPatterns.素手攻撃 = new AnimPattern())
			.Add( 1, 3 ).Add( 4, 3 )
			.Add( 2, 3 ).Add( 4, 3 )
			.Add( 2, 3 ).Add( 4, 3 )
			.Add( 0, 50 );
		(AnimPatterns.魔法詠唱 = new AnimPattern())
			.Add( 5, 5 ).Add( 6, 5 );
		(AnimPatterns.待機 = new AnimPattern())
			.Add( 0, 1 );
		(AnimPatterns.ワッショイ = new AnimPattern())
			.Add( 7, 7 ).Add( 0, 7 );
		(AnimPatterns.ワッショイSlow = new AnimPattern())
			.Add( 7, 28 ).Add( 0, 28 );
		(AnimPatterns.瀕死 = new AnimPattern())
			.Add( 8, 1 );
		(AnimPatterns.防御 = new AnimPattern())
			.Add( 1, 1 );
	}
}
