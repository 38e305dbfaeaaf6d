/// <summary>
/// ステータス効果
/// </summary>
public struct Status {
    /// <summary>
    /// Every field is an int that starts at 0 in a new Status; as a struct, assigning a Status
    /// copies all fields, so changing the copy leaves the source unchanged.
    /// </summary>
    public int よろめき;
    public int 狂戦士;
    public int 気絶; // 本当は戦闘不能と同じ{0|1}だけど…
    public int 隠れる;
    public int ためる;
    public int 魔法ため;
    public int がまん;
    public int まもり;
    public int 連続魔;

    public int オイル;
    public int ヒート;
    public int ずぶぬれ;

    public int こおり;

    public int 地割れ;
    public int 吹き飛ばし;

    public int 即死ガス;

    public int 即死;
    public int ミニマム;
    public int ギガント;
    public int トード;
    public int カッパ;

    public int リフレク;
    public int リジェネ;
    public int リレイズ;
    public int プロテス;
    public int シェル;
    public int デバリア;
    public int イレース;
    public int ストライ;
    public int ヘイスト;
    public int マジカル;

    public int ウィーク;
    public int スロウ;
    public int ラスロウ;
    public int デマジク;
    public int バファイ;
    public int バコルド;
    public int バサンダ;
    public int バウォタ;
    public int バエアロ;
    public int バマジク;

    public int ストップ;
    public int スリップ;
    public int レビテト;
    public int オールド;
    public int インビジ;
    public int ブリンク;
    public int エコウ;
    public int クイック;
    public int ポイズン;
    public int ホールド;
    public int キル;
    public int サイレス;
    public int スリプル;
    public int ブライン;
    public int ストーン;
    public int カーズ;
    public int 悲しい;
    public int 怒り;
    public int デス;
    public int フィアー;
    public int コンフュ;
    public int フォーグ;
    public int アンデッド;
    public int ゴースト;
}
