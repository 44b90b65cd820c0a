/*
 * Tests AuthClient and Log_util against a running authentication server over HTTPS. They cover a
 * failed login, a refused auto-login, a download for an update account, rejected downloads and
 * server-side logging. Each test sets the shared static Enum_local fields it relies on, because
 * those values carry over between tests.
 */
using System;
using System.ComponentModel;
using System.IO;
using System.Net;
using System.Runtime.Serialization.Json;
using System.Security.Cryptography.X509Certificates;
using System.Text;
using Xunit;

namespace Auth.Tests
{
    /// <summary>
    /// stubs/serve.sh で起動した代替認証サーバーを使うテスト
    /// </summary>
    public class Server_test : IDisposable
    {
        private const string Domain = "https://auth.ixmark.example";
        private readonly string dir = Path.Combine(Path.GetTempPath(), "auth_test_" + Guid.NewGuid().ToString("N"));
        private readonly AuthClient client = new AuthClient(new BackgroundWorker { WorkerReportsProgress = true });
        /// <summary>
        /// The certificate is loaded from an embedded resource with Enum_local.Password and is
        /// passed to every request these tests make.
        /// </summary>
        private readonly X509Certificate2 cert = new X509Certificate2(Properties.Resources.ixmark_auth_ixmark_fairway_ne_jp, Enum_local.Password, X509KeyStorageFlags.MachineKeySet);

        public Server_test()
        {
            Directory.CreateDirectory(dir);
            // create_config and the log calls read these statics. MsgNum is reset so that each
            // test sees only the value set by its own call.
            Enum_local.AuthDomain = Domain;
            Enum_local.MsgNum = 0;
        }

        public void Dispose()
        {
            Directory.Delete(dir, true);
        }

        /// <summary>
        /// auth と同じ形でログインし、認証情報を得る
        /// </summary>
        private AuthClient.AuthShare Login(string user_id, string password)
        {
            // UrlEncode keeps characters such as "&" and "+" in a password like "pass&03+" from
            // splitting the form body.
            string param = "user_id=" + WebUtility.UrlEncode(user_id) + "&password=" + WebUtility.UrlEncode(password) + "&";
            string json = client.get_Response(Domain + "/auth/login", Encoding.ASCII.GetBytes(param), cert);
            var serializer = new DataContractJsonSerializer(typeof(AuthClient.AuthShare));
            // The JSON reply is read into the same AuthShare type that download_files expects.
            return (AuthClient.AuthShare)serializer.ReadObject(new MemoryStream(Encoding.UTF8.GetBytes(json)));
        }

        [Fact]
        public void Auth_with_wrong_password_fails_with_MsgNum_1()
        {
            // MsgNum 1 is the code the login form shows as Login_err.
            Assert.False(client.auth("user01", "wrong", "", false));
            Assert.Equal(1, Enum_local.MsgNum);
        }

        [Fact]
        public void Auto_auth_refuses_account_without_normal_bit_after_download_and_config()
        {
            // Removing the download folder and the token proves that this call alone downloads the
            // files and sets the token.
            string path = Enum_local.FilePath;
            if (Directory.Exists(path))
            {
                Directory.Delete(path, true);
            }
            Enum_local.Token = null;

            // The last argument true takes the automatic path. It returns false for this account,
            // yet the downloads and the config are still written.
            Assert.False(client.auth("dongle01", "pass&03+", "", true));

            Assert.Equal(32, Enum_local.Token.Length);
            Assert.Equal("dongle01", Enum_local.UID);
            // MsgNum stays 0, so the login form would show no message for this refusal.
            Assert.Equal(0, Enum_local.MsgNum);
            foreach (string name in new[] { "extorage-ca.crt", "dongle01.crt", "dongle01.key", "dongle01.conf" })
            {
                // The server sends each file with the content name + " of dongle01\n".
                Assert.Equal(name + " of dongle01\n", File.ReadAllText(path + "\\" + name));
            }
            Assert.Contains("dongle01.conf", File.ReadAllText(path + "\\ixMark_config.xml"));
        }

        [Fact]
        public void Download_files_for_update_account_keeps_the_setup_file()
        {
            Assert.True(client.download_files(Login("update01", "pass02"), dir, cert));

            Assert.True(File.Exists(dir + "\\update01.conf"));
            // The setup file must match the size of the executable in the test output folder,
            // which shows that it was saved whole.
            Assert.Equal(new FileInfo(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "ixMark.exe")).Length, new FileInfo(dir + "\\ixMark_setup.exe").Length);
            // IsExecList ends up holding only the setup file, which the login form starts when
            // IsUpdate is "1".
            Assert.Equal(new[] { "ixMark_setup.exe" }, Enum_local.IsExecList);
        }

        [Theory]
        [InlineData("badhash01", "pass04")]
        [InlineData("outside01", "pass05")]
        public void Download_files_with_bad_file_clears_config_files(string user_id, string password)
        {
            Assert.False(client.download_files(Login(user_id, password), dir, cert));

            // MsgNum 4 is the code the login form shows as update_err.
            Assert.Equal(4, Enum_local.MsgNum);
            Assert.Empty(Directory.GetFiles(dir));
            // The check also covers the folder above dir, so that no .conf for the user is left
            // there.
            Assert.False(File.Exists(Path.GetDirectoryName(dir) + "\\" + user_id + ".conf"));
        }

        [Fact]
        public void Action_log_and_Exception_log_reach_the_server_log()
        {
            // A fresh token makes this run's lines unique within a shared log file.
            Enum_local.Token = Guid.NewGuid().ToString("N");
            var log_util = new Log_util();

            log_util.Action_log("login");
            // The "&" and "=" in the message check that it reaches the server unsplit.
            log_util.Exception_log(new Exception("ファイル a&b=c がありません"));

            string log = File.ReadAllText(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "../../../../../stubs/run/log_output.txt"));
            // Each log line is token, tab, action, tab, message and a newline. An exception is
            // logged with the action "error", and "login" carries an empty message.
            Assert.Contains(Enum_local.Token + "\tlogin\t\n", log);
            Assert.Contains(Enum_local.Token + "\terror\tファイル a&b=c がありません\n", log);
        }
    }
}
