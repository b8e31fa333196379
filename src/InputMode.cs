using System.Runtime.InteropServices;

namespace PPProLib_02
{
    /// <summary>
    /// InputListControlForm の入力の種類。OK ボタンで呼び出し元へ返す行を決める。
    /// </summary>
    [ComVisible(true)]
    public enum InputMode
    {
        ChangeOneLine,      // 一行だけの編集
        Lines,              // 複数行の追加
        List_Add_OneLine    // リストの編集と一行の追加
    }

    /// <summary>
    /// 追加する位置。名前はそのままメニューの見出しにも使われる。
    /// </summary>
    [ComVisible(true)]
    public enum InputPositionName
    {
        末尾に追加,
        先頭に追加,
        前に追加,
        後に追加,
        文字訂正
    }
}
