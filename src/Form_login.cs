/*
 * Runs the login window: the click handler checks the inputs and hands the user ID, password and
 * group to a BackgroundWorker, whose DoWork calls AuthClient.auth off the UI thread. AuthClient
 * reports progress through the same worker, and the progress handler reads negative percentages as
 * status codes for the counter label. When the worker finishes, the form reads the static
 * Enum_local fields that auth has set (MsgNum, IsUpdate, IsExecList, FilePath). It then either
 * shows an error or starts the listed files and closes.
 */
using System;
using System.ComponentModel;
using System.Diagnostics;
using System.Net;
using System.Windows.Forms;

namespace Auth
{
    /// <summary>
    /// ログイン画面
    /// </summary>
    public partial class Form_login : Form
    {
        public Form_login()
        {
            InitializeComponent();
        }

        #region ログインボタン
        private void button_login_Click(object sender, EventArgs e)
        {
            if (textBox_id.Text == "")
            {
                MessageBox.Show(Message_text.input_err_ID, Message_text.input_err_title, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return;
            }
            // The group name is required only when Login_type is "2"; otherwise an empty group is
            // passed on as is.
            if (textBox_group.Text == "" && Enum_local.Login_type == "2")
            {
                MessageBox.Show(Message_text.input_err_GRP, Message_text.input_err_title, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return;
            }
            if (textBox_password.Text == "")
            {
                MessageBox.Show(Message_text.input_err_PWD, Message_text.input_err_title, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return;
            }
            // RunWorkerAsync throws if the worker is still busy, so the button stays disabled
            // until the completed handler enables it again.
            button_login.Enabled = false;
            // Resets the download counter so that the "n / max" label starts from 0 for this
            // attempt.
            Enum_local.DLNum = 0;
            // The array order (ID, password, group) must match the indexes that DoWork reads.
            backgroundWorker.RunWorkerAsync(new string[] { textBox_id.Text, textBox_password.Text, textBox_group.Text });
        }
        #endregion

        #region 認証処理
        private void backgroundWorker_DoWork(object sender, DoWorkEventArgs e)
        {
            string[] input = (string[])e.Argument;
            // The bool that auth returns becomes e.Result, which the completed handler checks.
            e.Result = new AuthClient(backgroundWorker).auth(input[0], input[1], input[2], false);
        }

        private void backgroundWorker_ProgressChanged(object sender, ProgressChangedEventArgs e)
        {
            // Negative values are codes, not percentages. For example, -1 shows "0 / 5" when
            // DLMaxCount is 5, and -3 shows the current DLNum, such as "2 / 5". Any other value
            // goes straight into Value, so it has to stay within the bar's default 0–100 range.
            switch (e.ProgressPercentage)
            {
                case -1:
                    label_count.Text = "0 / " + Enum_local.DLMaxCount;
                    progressBar.Value = 0;
                    break;
                case -3:
                    label_count.Text = Enum_local.DLNum + " / " + Enum_local.DLMaxCount;
                    progressBar.Value = 0;
                    break;
                case -4:
                    progressBar.Value = 100;
                    break;
                default:
                    progressBar.Value = e.ProgressPercentage;
                    break;
            }
        }

        private void backgroundWorker_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            button_login.Enabled = true;
            // Error is checked before Result because reading Result after the worker threw raises
            // an exception.
            if (e.Error is WebException)
            {
                MessageBox.Show(Message_text.internet_err_login, Message_text.internet_err_title, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
            else if (e.Error != null)
            {
                new Log_util().Exception_log(e.Error);
                MessageBox.Show(Message_text.exception_err, Message_text.exception_err_title, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
            else if ((bool)e.Result == false)
            {
                // A failed login with a MsgNum other than 1, 2 or 4 shows no message.
                if (Enum_local.MsgNum == 1)
                {
                    MessageBox.Show(Message_text.Login_err, Message_text.Login_err_title, MessageBoxButtons.OK, MessageBoxIcon.Error);
                }
                else if (Enum_local.MsgNum == 2)
                {
                    MessageBox.Show(Message_text.Login_err2, Message_text.Login_err_title, MessageBoxButtons.OK, MessageBoxIcon.Error);
                }
                else if (Enum_local.MsgNum == 4)
                {
                    MessageBox.Show(Message_text.update_err, Message_text.update_err_title, MessageBoxButtons.OK, MessageBoxIcon.Error);
                }
            }
            else if (Enum_local.IsUpdate == "1")
            {
                // 実行フラグのあるファイルを起動する
                foreach (string file_name in Enum_local.IsExecList)
                {
                    if (string.IsNullOrEmpty(file_name) == false)
                    {
                        // Each name is taken relative to FilePath, for example FilePath + "\\" +
                        // "setup.exe".
                        Process.Start(Enum_local.FilePath + "\\" + file_name);
                    }
                }
                // Closing the main form ends Application.Run, so the program exits. A successful
                // login whose IsUpdate is not "1" leaves the form open with the button enabled.
                this.Close();
            }
        }
        #endregion
    }
}
