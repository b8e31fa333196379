/*
 * Shows a small, always-on-top dialog that edits one FileNameItem's ItemTitle. The text box starts
 * with the item's current title. Only the OK button's click handler writes the edited text back to
 * the item, so Cancel, Escape or closing the window leave it unchanged.
 */
using System;
using System.Windows.Forms;

namespace PPProLib_02
{
	/// <summary>
	/// 外部ファイルのタイトル(ItemTitle)を変更するダイアログ。OK で項目に書き込み、
	/// キャンセルでは項目をそのままにする。
	/// </summary>
	public class ExternalTitleChangeForm : Form
	{
		ExternalFileListControl.FileNameItem fileNameItem;
		TextBox titleTextBox = new TextBox();
		Button okButton = new Button();
		Button cancelButton = new Button();

		public ExternalTitleChangeForm(ExternalFileListControl.FileNameItem fnItem)
		{
			fileNameItem = fnItem;

			titleTextBox.SetBounds(8, 8, 264, 20);
			titleTextBox.Text = fnItem.ItemTitle;
			okButton.SetBounds(116, 36, 75, 23);
			okButton.Text = "OK";
			// Because the buttons carry a DialogResult, the modal dialog closes with that result
			// after the click, and no handler has to call Close.
			okButton.DialogResult = DialogResult.OK;
			okButton.Click += okButton_Click;
			cancelButton.SetBounds(197, 36, 75, 23);
			cancelButton.Text = "キャンセル";
			cancelButton.DialogResult = DialogResult.Cancel;

			Controls.AddRange(new Control[] { titleTextBox, okButton, cancelButton });
			// AcceptButton makes Enter act like OK, which also raises okButton_Click and writes
			// the title; CancelButton makes Escape close with Cancel and write nothing.
			AcceptButton = okButton;
			CancelButton = cancelButton;
			ClientSize = new System.Drawing.Size(280, 67);
			FormBorderStyle = FormBorderStyle.FixedToolWindow;
			StartPosition = FormStartPosition.CenterScreen;
			TopMost = true;
			Text = "タイトル変更";
		}

		private void okButton_Click(object sender, EventArgs e)
		{
			fileNameItem.ItemTitle = titleTextBox.Text;
		}
	}
}
