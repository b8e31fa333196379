/*
 * Declares the dispatch interface through which a macro drives the part-name tool. The macro sets
 * the text and the reference sign, then reads poppedName and KeyMode repeatedly to walk the name
 * list. It can also read list counts and outputs, take a mark apart from text around a point, and
 * set three memo lines and their colours.
 */
using System.Runtime.InteropServices;

namespace PPProLib_02
{
	/// <summary>
	/// PPProMainClass の COM 公開インターフェイス。ClassInterfaceType.None のため、マクロから
	/// 見えるのはここに宣言したメンバーだけで、スクリプトからは IDispatch で呼ばれる。
	/// </summary>
	[ComVisible(true)]
	[Guid("B982A38C-B50B-41E9-9014-FFAC9EC0D8F5")]
	[InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
	public interface IPPProCOM
	{
		/// <summary>
		/// In the host example each step reads poppedName and then KeyMode. An empty name with
		/// KeyMode -1, -2 or -3 ends the walk, while -4, 4 or 3 keeps it going.
		/// </summary>
		string poppedName { get; }
		void IMEoff();
		void IMEon();
		void setFocusPPPro();
		int KeyMode { get; }
		bool NameListUpEnd { get; }
		void NameListClear();
		int countOfNameListItem { get; }
		int indexOfNameListItem { get; }
		string orderOutputFromNameList { get; }
		string reverseOutputFromNameList { get; }
		string OutputAllPathFromNameList { get; }
		string OutputFileNameFromNameList { get; }
		string OutputExFileTitleFromNameList { get; }
		/// <summary>
		/// The mark properties below are read after getMarkStr has been given the text before and
		/// after a point.
		/// </summary>
		void getMarkStr(string frontText, string rearText);
		string wholeOfMark { get; }
		int wholeLenOfMark { get; }
		string frontPartOfMark { get; }
		int frontLenOfMark { get; }
		string rearPartOfMark { get; }
		int rearLenOfMark { get; }
		bool internalTextFlag { get; }
		bool internalPriorityFlag { get; }
		bool externalTextFlag { get; }
		bool externalPriorityFlag { get; }
		string partTextForwardCursor { set; }
		string partTextBackwardCursor { set; }
		/// <summary>
		/// targetText and targetMark can only be set; the host example sets both before its first
		/// read of poppedName.
		/// </summary>
		string targetText { set; }
		string targetMark { set; }
		string DispMemo1 { get; set; }
		string DispMemo2 { get; set; }
		string DispMemo3 { get; set; }
		void DispMemo1_TextColor(int Alpha, int Red, int Green, int Blue);
		void DispMemo2_TextColor(int Alpha, int Red, int Green, int Blue);
		void DispMemo3_TextColor(int Alpha, int Red, int Green, int Blue);
		void DispMemo1_BackColor(int Alpha, int Red, int Green, int Blue);
		void DispMemo2_BackColor(int Alpha, int Red, int Green, int Blue);
		void DispMemo3_BackColor(int Alpha, int Red, int Green, int Blue);
		bool searchingEndFlag { get; }
	}
}
