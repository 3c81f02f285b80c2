/*
 * Edits a shortcut's settings held in a ModuleData dictionary. The constructor loads each stored
 * key into the controls, and the OK handler writes every control back into that same instance, so
 * the caller reads the edited values from the object it passed in. Control_Changed rebuilds the
 * icon preview from the command path, icon path and icon index. It runs after loading, after each
 * browse selection, when those two text boxes are validated, and when the index changes. The
 * browse buttons seed their dialogs from the current text with environment variables expanded,
 * falling back to the desktop folder when the text is empty.
 */
using System;
using System.Windows.Forms;
using System.IO;

namespace TalsaZa.ZWheel.Plugin
{
    /// <summary>
    /// ShortCut設定ダイアログ
    /// </summary>
    partial class ShortCutSetup : Form
    {
        /// <summary>
        /// Held by reference: SaveSetting writes straight into this object, and nothing is written
        /// to it until OK is pressed.
        /// </summary>
        protected ModuleData m_ModuleData;

        public ShortCutSetup(ModuleData data)
        {
            try
            {
                InitializeComponent();
                this.m_ModuleData = data;

                this.LoadSetting();
            }
            catch
            {
                // If InitializeComponent or LoadSetting throws, for example on a stored value that
                // cannot be converted, the half-built form releases its resources before the same
                // exception is rethrown.
                base.Dispose(true);
                throw;
            }
        }

        /// <summary>
        /// Every key is optional; a missing key leaves the control at its designer default, except
        /// WinStyle, which falls back to the first entry. The method always returns true.
        /// </summary>
        protected bool LoadSetting()
        {
            bool ret = true;

            if (m_ModuleData.ContainsKey("ExecName"))
            {
                this.txtExecName.Text =
                    Convert.ToString(m_ModuleData["ExecName"]);
            }
            if (m_ModuleData.ContainsKey("ExecFile"))
            {
                this.txtExecFile.Text = Convert.ToString(m_ModuleData["ExecFile"]);
            }
            if (m_ModuleData.ContainsKey("ExecArgs"))
            {
                this.txtExecArgs.Text = Convert.ToString(m_ModuleData["ExecArgs"]);
            }
            if (m_ModuleData.ContainsKey("WorkPath"))
            {
                this.txtWorkPath.Text = Convert.ToString(m_ModuleData["WorkPath"]);
            }
            if (m_ModuleData.ContainsKey("WinStyle"))
            {
                // The stored value must be -1 or 0 to 3 to match the four combo entries; any other
                // value throws ArgumentOutOfRangeException out of the constructor.
                this.cmbWinStyle.SelectedIndex = Convert.ToInt32(m_ModuleData["WinStyle"]);
            }
            else
            {
                this.cmbWinStyle.SelectedIndex = 0;
            }
            if (m_ModuleData.ContainsKey("ExecCtrl"))
            {
                this.chkExecCtrl.Checked = Convert.ToBoolean(m_ModuleData["ExecCtrl"]);
            }
            if (m_ModuleData.ContainsKey("IconFile"))
            {
                this.txtIconFile.Text = Convert.ToString(m_ModuleData["IconFile"]);
            }
            if (m_ModuleData.ContainsKey("IcoIndex"))
            {
                // The value must lie between 0 and 32767, the designer range. Setting it raises
                // ValueChanged, and so a preview refresh, only when the value actually differs.
                this.numIcoIndex.Value = Convert.ToInt32(m_ModuleData["IcoIndex"]);
            }
            // Refreshes the preview once after loading, because assigning Text does not raise
            // Validated, and IcoIndex may be absent or equal to the current value.
            this.Control_Changed( this,EventArgs.Empty );

            return ret;
        }

        /// <summary>
        /// Overwrites all eight keys, storing text as strings, WinStyle as the combo index 0 to 3,
        /// ExecCtrl as a bool and IcoIndex as an int. Always returns true.
        /// </summary>
        protected bool SaveSetting()
        {
            bool ret = true;

            m_ModuleData["ExecName"] = this.txtExecName.Text;
            m_ModuleData["ExecFile"] = this.txtExecFile.Text;
            m_ModuleData["ExecArgs"] = this.txtExecArgs.Text;
            m_ModuleData["WorkPath"] = this.txtWorkPath.Text;
            m_ModuleData["WinStyle"] = this.cmbWinStyle.SelectedIndex;
            m_ModuleData["ExecCtrl"] = this.chkExecCtrl.Checked;
            m_ModuleData["IconFile"] = this.txtIconFile.Text;
            // The decimal-to-int cast cannot overflow, because the control caps the value at
            // 32767.
            m_ModuleData["IcoIndex"] = (int)this.numIcoIndex.Value;
           
            return ret;
        }

        /// <summary>
        /// 入力中の内容でアイコンの表示を更新します。
        /// </summary>
        protected void Control_Changed(object sender, EventArgs e)
        {
            // A throwaway dictionary with only the three keys the icon depends on, so previewing
            // never alters m_ModuleData.
            ModuleData data = new ModuleData();
            data["ExecFile"] = this.txtExecFile.Text;
            data["IconFile"] = this.txtIconFile.Text;
            data["IcoIndex"] = (int)this.numIcoIndex.Value;
            this.picExecIcon.BackgroundImage = new ShortCutAttribute().GetButtonBitmap(data);
        }

        /// <summary>
        /// コマンドパス選択ボタンのイベントハンドラです。
        /// </summary>
        protected void btnExecFile_Click(object sender, EventArgs e)
        {
            String dir;
            String fileName;
            using (OpenFileDialog dialog = new OpenFileDialog())
            {
                //既存のファイル名、ディレクトリ名の取得
                string FilePath = txtExecFile.Text;
                if (!string.IsNullOrEmpty(FilePath))
                {
                    // Expands a value such as %SystemRoot%\notepad.exe so the dialog opens in a
                    // real folder; a bare file name gives an empty directory, which leaves the
                    // dialog's own default folder in place.
                    FilePath = Environment.ExpandEnvironmentVariables(FilePath);
                    dir = Path.GetDirectoryName(FilePath);
                    fileName = Path.GetFileName(FilePath);
                }
                else
                {
                    dir = Environment.GetFolderPath(
                        Environment.SpecialFolder.DesktopDirectory);
                    fileName = "";
                }

                //検索ディレクトリ
                dialog.DereferenceLinks = false;
                dialog.InitialDirectory = dir;
                //既定のファイル
                dialog.FileName = fileName;
                //ユーザーが選択可能な拡張子をフィルター処理された一覧から指定する
                dialog.Filter =
                    "All Files(*.*)|*.*";

                // Cancelling leaves the text box and the preview unchanged.
                if (dialog.ShowDialog() != DialogResult.OK)
                {
                    return;
                }

                //フルパス名を取得
                txtExecFile.Text = dialog.FileName;
                // The dialog's full path replaces the text, so any environment variables in it are
                // lost. The preview is refreshed here because a programmatic Text change does not
                // raise Validated.
                this.Control_Changed(this, EventArgs.Empty);
            }
        }

        /// <summary>
        /// 作業フォルダ選択ボタンのイベントハンドラです。
        /// </summary>
        protected void btnWorkPath_Click(object sender, EventArgs e)
        {
            String dir;
            using (FolderBrowserDialog dialog = new FolderBrowserDialog())
            {
                //既存のディレクトリ名の取得
                String dirPath = txtWorkPath.Text;
                if (!string.IsNullOrEmpty(dirPath))
                {
                    dir = Environment.ExpandEnvironmentVariables(dirPath);
                }
                else
                {
                    dir = Environment.GetFolderPath(
                        Environment.SpecialFolder.DesktopDirectory);
                }

                //既定フォルダ選択
                dialog.SelectedPath = dir;

                if (dialog.ShowDialog() != DialogResult.OK)
                {
                    return;
                }

                // Replaces the text with the chosen absolute folder, so any environment variables
                // typed earlier are not kept.
                txtWorkPath.Text = dialog.SelectedPath;
            }
        }

        /// <summary>
        /// アイコンファイル選択ボタンのイベントハンドラです。
        /// </summary>
        protected void btnIconFile_Click(object sender, EventArgs e)
        {
            String dir;
            String fileName;
            using (OpenFileDialog dialog = new OpenFileDialog())
            {
                //既存のファイル名、ディレクトリ名の取得
                string FilePath = txtIconFile.Text;
                if (!string.IsNullOrEmpty(FilePath))
                {
                    FilePath = Environment.ExpandEnvironmentVariables(FilePath);
                    dir = Path.GetDirectoryName(FilePath);
                    fileName = Path.GetFileName(FilePath);
                }
                else
                {
                    dir = Environment.GetFolderPath(
                        Environment.SpecialFolder.DesktopDirectory);
                    fileName = "";
                }

                //検索ディレクトリ
                dialog.DereferenceLinks = false;
                dialog.InitialDirectory = dir;
                //既定のファイル
                dialog.FileName = fileName;
                //ユーザーが選択可能な拡張子をフィルター処理された一覧から指定する
                dialog.Filter =
                    "All Files(*.*)|*.*";

                if (dialog.ShowDialog() != DialogResult.OK)
                {
                    return;
                }

                //フルパス名を取得
                txtIconFile.Text = dialog.FileName;
                // Same as the command path: this is explicit because Validated does not fire for a
                // programmatic Text change.
                this.Control_Changed(this, EventArgs.Empty);
            }
        }

        /// <summary>
        /// OKボタンのイベントハンドラです。
        /// </summary>
        protected void btnAccept_Click(object sender, EventArgs e)
        {
            // The designer already gives this button DialogResult.OK. Setting None on a failed
            // save would keep the dialog open with the user's input intact.
            if (SaveSetting())
            {
                DialogResult = DialogResult.OK;
            }
            else
            {
                DialogResult = DialogResult.None;
            }
        }
    }
}
