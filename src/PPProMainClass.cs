/*
 * COM-visible entry point that a COM client creates through the ProgId. With
 * ClassInterfaceType.None, members reach COM only through IPPProCOM. Construction shows the
 * HatchForm window topmost and wires helper objects to it. Most members pass straight through to
 * hNameWork, hMarkWork or controls inside hForm.hatchControl1, so all state lives in those
 * objects. The front/rear mark properties return the results cached by the most recent getMarkStr
 * call. The colour methods clamp each channel to 0..255 before building a WPF brush.
 */
using System;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using System.Data.SqlClient;

namespace PPProLib_02
{
	[ProgId("PPProMainClass.Hatch")]
	[Guid("AD1970F8-0A2A-4212-A17C-C8A07FBA2468")]
	[ClassInterface(ClassInterfaceType.None)]
	[ComDefaultInterface(typeof(IPPProCOM))]
	[ComVisible(true)]
	public class PPProMainClass :IPPProCOM
	{
		[ComVisible(true)]
		public HatchForm hForm;
		[ComVisible(true)]
		public MarkWorkClass hMarkWork;
		[ComVisible(true)]
		public NameWorkClass hNameWork;

		/// <summary>
		/// Cached output of the last getMarkStr call. Before any call, the strings are empty and
		/// the lengths are 0.
		/// </summary>
		private string _frontPartOfMark = "";
		private int		_frontLenOfMark;
		private string _rearPartOfMark = "";
		private int		_rearLenOfMark;

		/// <summary>
		/// Set only from the COM side through the write-only properties below.
		/// </summary>
		private string _partTextForwardCursor;
		private string _partTextBackwardCursor;

		/// <summary>
		/// Creating the object through COM immediately opens the window, so each instance has its
		/// own visible form.
		/// </summary>
		public PPProMainClass()
		{
			initialHatchFormSet();
		}

		private void initialHatchFormSet()
		{
			hForm = new HatchForm();
			hForm.Show();
			hForm.TopMost = true;
			// This must come after the form is created, because the mark characters are read from
			// the form's base data.
			hMarkWork = new MarkWorkClass(hForm.hatchControl1.pppBaseData.markCharacters
																		,hForm.hatchControl1.pppBaseData.markLinkCharacters);

			hNameWork = new NameWorkClass(hForm);
			// This field is static, so resetting it clears the query list shared by every
			// instance, not just this one.
			TextDataDispForm.nameUnitQueryList = null;
		}

		[ComVisible(true)] public string poppedName { get { return hNameWork.poppedName; } }

		[ComVisible(true)] public void IMEoff() { ImeOnOffClass.setIME(false); }
		[ComVisible(true)] public void IMEon()  { ImeOnOffClass.setIME(true); }

		[ComVisible(true)]
		public void		setFocusPPPro(){ hForm.Focus(); hForm.hatchControl1.Focus(); }

		/// <summary>
		/// The enum is exposed as int for COM callers.
		/// </summary>
		[ComVisible(true)]public int      KeyMode              {get { return (int)hNameWork.KeyMode; }}
		/// <summary>
		/// This returns the same flag as searchingEndFlag at the bottom of the class.
		/// </summary>
		[ComVisible(true)]public bool     NameListUpEnd        {get { return hNameWork.threadEndFlag; }}
		[ComVisible(true)]public void     NameListClear()      { hNameWork.ClearNameList(); }
		[ComVisible(true)]public int      countOfNameListItem  { get{ return hNameWork.NameListItemCount; }}
		[ComVisible(true)]public int      indexOfNameListItem  { get{ return hNameWork.PartsNameListIndex; }}

		[ComVisible(true)]public string   orderOutputFromNameList {get { return hNameWork.orderOutputName_AllPath_TitleFromNameList; }}
		[ComVisible(true)]public string   reverseOutputFromNameList{get { return hNameWork.reverseOutputName_AllPath_TitleFromNameList; }}

		[ComVisible(true)]public string   OutputAllPathFromNameList { get { return hNameWork.AllPathFromNameList; } }
		[ComVisible(true)]public string   OutputFileNameFromNameList { get { return hNameWork.FileNameFromNameList; } }
		[ComVisible(true)]public string   OutputExFileTitleFromNameList { get { return hNameWork.ExFileTitleFromNameList; } }

		/// <summary>
		/// Both texts are passed to bothSideMarkPickUp, and its four out values are stored in the
		/// fields so the COM properties can return them later.
		/// </summary>
		[ComVisible(true)]
		public void getMarkStr(string frontText,string rearText)
		{
			string			frontPart;
			string			rearPart;
			int					frontLen;
			int					rearLen;

			hMarkWork.bothSideMarkPickUp(frontText,rearText
																					, out frontPart,out frontLen
																					, out rearPart,out  rearLen);

			_frontPartOfMark = frontPart;
			_frontLenOfMark = frontLen;
			_rearPartOfMark = rearPart;
			_rearLenOfMark = rearLen;
		}

		/// <summary>
		/// The whole-mark values are read live from hMarkWork rather than cached here.
		/// </summary>
		[ComVisible(true)]public string	wholeOfMark	{ get { return hMarkWork.wholeOfMark; }}
		[ComVisible(true)]public int			wholeLenOfMark{ get { return hMarkWork.wholeLenOfMark; }}
		[ComVisible(true)]public string   frontPartOfMark{ get { return _frontPartOfMark; }}
		[ComVisible(true)]public int      frontLenOfMark  { get { return _frontLenOfMark; }}
		[ComVisible(true)]public string   rearPartOfMark  { get { return _rearPartOfMark; }}
		[ComVisible(true)]public int      rearLenOfMark   { get { return _rearLenOfMark; }}

		/// <summary>
		/// IsChecked.Value throws if the checkbox is in the indeterminate (null) state.
		/// </summary>
		[ComVisible(true)]public bool			internalTextFlag					{ get { return hForm.hatchControl1.InternalSelectCheckBox.IsChecked.Value; }}
		/// <summary>
		/// The panel's DataContext is expected to hold a boxed bool; any other content makes the
		/// cast fail.
		/// </summary>
		[ComVisible(true)]public bool			internalPriorityFlag			{ get { return (bool)hForm.hatchControl1.InternalCheckColorPanel.DataContext; }}
		[ComVisible(true)]public bool			externalTextFlag					{ get { return hForm.hatchControl1.ExternalSelectCheckBox.IsChecked.Value; }}
		[ComVisible(true)]public bool			externalPriorityFlag			{ get { return (bool)hForm.hatchControl1.ExternalCheckColorPanel.DataContext; }}

		/// <summary>
		/// Write-only properties; COM callers can set these values but not read them back.
		/// </summary>
		[ComVisible(true)]public string		partTextForwardCursor	 { set { _partTextForwardCursor = value; } }
		[ComVisible(true)]public string		partTextBackwardCursor { set { _partTextBackwardCursor = value; } }
		/// <summary>
		/// Sets the internal target text on hNameWork.
		/// </summary>
		[ComVisible(true)]public string		targetText							{ set { hNameWork.TargetInternalText = value; }}
		[ComVisible(true)]public string		targetMark							{ set { hNameWork.TargetMark = value; }}

		/// <summary>
		/// Reads and writes the text of the first info display directly.
		/// </summary>
		[ComVisible(true)]public string  DispMemo1 {	get { return hForm.hatchControl1.InfoDisp1_TextBlock.Text; }
																						set { hForm.hatchControl1.InfoDisp1_TextBlock.Text = value; }}
		[ComVisible(true)]public string  DispMemo2 {	get { return hForm.hatchControl1.InfoDisp2_TextBlock.Text; }
																						set { hForm.hatchControl1.InfoDisp2_TextBlock.Text = value; }}
		[ComVisible(true)]public string  DispMemo3 {	get { return hForm.hatchControl1.InfoDisp3_TextBlock.Text; }
																						set { hForm.hatchControl1.InfoDisp3_TextBlock.Text = value; }}

		/// <summary>
		/// Each channel is clamped before the byte cast. For example, (300, -5, 128, 0) becomes
		/// (255, 0, 128, 0) rather than wrapping around.
		/// </summary>
		[ComVisible(true)]
		public void  DispMemo1_TextColor(int Alpha,int Red,int Green, int Blue)
		{
			hForm.hatchControl1.InfoDisp1_TextBlock.Foreground = new System.Windows.Media.SolidColorBrush(System.Windows.Media.Color.FromArgb(
								(byte)((Alpha > 255)? 255 : (Alpha < 0)? 0 : Alpha)
								,(byte)((Red > 255)? 255 : (Red < 0)? 0 : Red)
								,(byte)((Green > 255)? 255 : (Green < 0)? 0 : Green)
								,(byte)((Blue > 255)? 255 : (Blue < 0)? 0 : Blue)));
		}

		/// <summary>
		/// Same clamping as DispMemo1_TextColor, applied to the second display's text.
		/// </summary>
		[ComVisible(true)]
		public void  DispMemo2_TextColor(int Alpha,int Red,int Green, int Blue)
		{
			hForm.hatchControl1.InfoDisp2_TextBlock.Foreground = new System.Windows.Media.SolidColorBrush(System.Windows.Media.Color.FromArgb(
								(byte)((Alpha > 255)? 255 : (Alpha < 0)? 0 : Alpha)
								,(byte)((Red > 255)? 255 : (Red < 0)? 0 : Red)
								,(byte)((Green > 255)? 255 : (Green < 0)? 0 : Green)
								,(byte)((Blue > 255)? 255 : (Blue < 0)? 0 : Blue)));
		}

		/// <summary>
		/// Same clamping, applied to the third display's text.
		/// </summary>
		[ComVisible(true)]
		public void  DispMemo3_TextColor(int Alpha,int Red,int Green, int Blue)
		{
			hForm.hatchControl1.InfoDisp3_TextBlock.Foreground = new System.Windows.Media.SolidColorBrush(System.Windows.Media.Color.FromArgb(
								(byte)((Alpha > 255)? 255 : (Alpha < 0)? 0 : Alpha)
								,(byte)((Red > 255)? 255 : (Red < 0)? 0 : Red)
								,(byte)((Green > 255)? 255 : (Green < 0)? 0 : Green)
								,(byte)((Blue > 255)? 255 : (Blue < 0)? 0 : Blue)));
		}

		/// <summary>
		/// Same clamping as the text colour methods, applied to the first display's background.
		/// </summary>
		[ComVisible(true)]
		public void  DispMemo1_BackColor(int Alpha,int Red,int Green, int Blue)
		{
			hForm.hatchControl1.InfoDisp1_TextBlock.Background = new System.Windows.Media.SolidColorBrush(System.Windows.Media.Color.FromArgb(
								(byte)((Alpha > 255)? 255 : (Alpha < 0)? 0 : Alpha)
								,(byte)((Red > 255)? 255 : (Red < 0)? 0 : Red)
								,(byte)((Green > 255)? 255 : (Green < 0)? 0 : Green)
								,(byte)((Blue > 255)? 255 : (Blue < 0)? 0 : Blue)));
		}

		/// <summary>
		/// Same clamping, applied to the second display's background.
		/// </summary>
		[ComVisible(true)]
		public void  DispMemo2_BackColor(int Alpha,int Red,int Green, int Blue)
		{
			hForm.hatchControl1.InfoDisp2_TextBlock.Background = new System.Windows.Media.SolidColorBrush(System.Windows.Media.Color.FromArgb(
								(byte)((Alpha > 255)? 255 : (Alpha < 0)? 0 : Alpha)
								,(byte)((Red > 255)? 255 : (Red < 0)? 0 : Red)
								,(byte)((Green > 255)? 255 : (Green < 0)? 0 : Green)
								,(byte)((Blue > 255)? 255 : (Blue < 0)? 0 : Blue)));
		}

		/// <summary>
		/// Same clamping, applied to the third display's background.
		/// </summary>
		[ComVisible(true)]
		public void  DispMemo3_BackColor(int Alpha,int Red,int Green, int Blue)
		{
			hForm.hatchControl1.InfoDisp3_TextBlock.Background = new System.Windows.Media.SolidColorBrush(System.Windows.Media.Color.FromArgb(
								(byte)((Alpha > 255)? 255 : (Alpha < 0)? 0 : Alpha)
								,(byte)((Red > 255)? 255 : (Red < 0)? 0 : Red)
								,(byte)((Green > 255)? 255 : (Green < 0)? 0 : Green)
								,(byte)((Blue > 255)? 255 : (Blue < 0)? 0 : Blue)));
		}

		/// <summary>
		/// Same flag as NameListUpEnd, exposed under a second name.
		/// </summary>
		[ComVisible(true)]public bool searchingEndFlag { get { return hNameWork.threadEndFlag; } }
	}
}
