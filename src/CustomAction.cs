/*
 * Installer custom action that runs after the installation is committed. It copies three settings
 * files and a manual from a PPProLib folder next to the installed assembly into a PPProLib folder
 * under the user's Personal (Documents) folder. Install and Rollback only defer to the base class.
 * Before it overwrites a file that already exists, it asks the user, and the default answer is No.
 * A failure on one file shows its message and the loop moves on. A failure outside the loop, such
 * as when creating the folder, ends the copy without any message.
 */
using System;
using System.Configuration.Install;
using System.Data.SqlClient;
using System.Collections.Generic;
using System.Windows.Forms;
using System.ComponentModel;

namespace PPProLib_02
{
	/// <summary>
	/// RunInstaller(true) lets installer tooling find this class and call its overrides.
	/// </summary>
	[RunInstallerAttribute(true)]
	public class CustomAction : Installer
	{
		/// <summary>
		/// Commit() をオーバーライドして、設定用ファイルをドキュメントフォルダにコピーします。
		/// </summary>
		/// <param name="savedState"></param>
		public override void Commit(System.Collections.IDictionary savedState)
		{
			base.Commit(savedState);
			// The copy runs only after base.Commit has finished, so it happens for a committed
			// installation and never for a rolled-back one.
			initialFolderCheck_Create_Copy();
		}

		public override void Install(System.Collections.IDictionary stateSaver)
		{
			base.Install(stateSaver);
		}

		public override void Rollback(System.Collections.IDictionary savedState)
		{
			base.Rollback(savedState);
		}

		private void initialFolderCheck_Create_Copy()
		{
			string directoryName = "PPProLib";
			string folderPath = Environment.GetFolderPath(Environment.SpecialFolder.Personal);
			// Target folder, for example "<Documents>\PPProLib"; the source uses the same
			// directoryName under the assembly's folder.
			string createFolderPath = folderPath + @"\" + directoryName;

			// Item1 is the file name, used for both source and target. Item2 is the description
			// shown in the overwrite prompt.
			Tuple<string, string>[] fileNames = {new Tuple<string, string>(ExternalFileDataClass.ExternalFileListSaveFileName,"外部ファイル設定用です。")
																					,new Tuple<string, string>( HatchStyleDataClass.xmlFileName,"チップ位置設定用です。")
																					,new Tuple<string, string>( PPProDataClass.xmlFileName,"基本データ設定用です。")
																					,new Tuple<string, string>( "PPProManual.pdf","マニュアルのコピーです。上書きしてください。")
																					};

			try
			{
				if (!System.IO.Directory.Exists(createFolderPath))
					System.IO.Directory.CreateDirectory(createFolderPath);

				// The files are looked up in the PPProLib folder beside the installed library, wherever
				// the user installed it.
				var libraryFolder = System.IO.Path.GetDirectoryName(typeof(CustomAction).Assembly.Location);

				// DefaultDesktopOnly makes the box appear on the default desktop while the
				// installer is running.
				MessageBox.Show("必要な設定用ファイルを「"+createFolderPath+"」に作成します。"
													,"設定ファイル作成",MessageBoxButtons.OK
													,MessageBoxIcon.Information,MessageBoxDefaultButton.Button1, MessageBoxOptions.DefaultDesktopOnly);

				foreach (Tuple<string, string> iFileName in fileNames)
				{
					try
					{
						if (System.IO.File.Exists(createFolderPath+@"\"+iFileName.Item1))
						{
							// Button2 is the default, so pressing Enter answers No and leaves the
							// existing file untouched.
							if (DialogResult.No == MessageBox.Show(iFileName.Item1+"は既に存在します。"+Environment.NewLine+Environment.NewLine+"【"+iFileName.Item2+"】"+Environment.NewLine+Environment.NewLine+"上書きしますか？","確認"
																							, MessageBoxButtons.YesNo, MessageBoxIcon.Question, MessageBoxDefaultButton.Button2, MessageBoxOptions.DefaultDesktopOnly))
								continue;
						}

						// Overwrite is true because at this point the file is either absent or the
						// user has chosen Yes.
						System.IO.File.Copy(libraryFolder+@"\"+directoryName+@"\"+iFileName.Item1, createFolderPath+@"\"+iFileName.Item1, true);
					}
					catch (Exception e)
					{ MessageBox.Show(e.Message); }
				}
			}
			catch (Exception)
			{
			}
		}
	}
}
