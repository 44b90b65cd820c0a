/*
 * Logs a user in against a web service with a client certificate, keeps the per-user connection
 * files in a local folder up to date, writes a config XML and then starts ixMark.exe. auth drives
 * the flow: it posts form data to a fixed URL to learn the auth domain and posts the same data to
 * that domain's login endpoint. It then either downloads files through download_files or validates
 * them with checkFile, and finally calls create_config and start_ixMark. Results reach the rest of
 * the program through static Enum_local fields, and download progress goes through the
 * BackgroundWorker passed to the constructor. start_ixMark ends the process and never returns to
 * auth.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Net;
using System.Net.NetworkInformation;
using System.Reflection;
using System.Runtime.Serialization;
using System.Runtime.Serialization.Json;
using System.Security.AccessControl;
using System.Security.Cryptography;
using System.Security.Cryptography.X509Certificates;
using System.Security.Policy;
using System.IO;
using System.Diagnostics;
using System.Security.Principal;
using System.Windows.Forms;
using System.Xml.Serialization;
using System.Text;
using System.Threading;
using Auth.Properties;

namespace Auth
{
    class AuthClient
    {
        private const string mutexName = "ixMark_Startcontrol";
        private const string mutexName_Dongle = "ixMark_Startcontrol_Dongle";
        /// <summary>
        /// Only the out target of Mutex.TryOpenExisting in start_ixMark's polling loop.
        /// </summary>
        private Mutex res;
        // 起動制御Mutex（ixMark が確認するので、終了まで保持する）
        private Mutex mt_Dongle;
        private Mutex mt;
        /// <summary>
        /// Progress channel: download_file reports percentages from 0 to 100, while download_files
        /// sends -1 once the file count is known, -3 before each file and -4 after the last one.
        /// The negative values are markers, not percentages.
        /// </summary>
        private BackgroundWorker bgwoker;
        private string url = "https://auth.ixmark.example/auth/getLocation";
        /// <summary>
        /// Bit mask tested against Enum_local.AuthType: AuthType 5 gives 5 &amp; 4 = 4 and selects
        /// the dongle mutex, while AuthType 1 gives 0 and selects the normal one.
        /// </summary>
        private int Auth_Dongle = 4;
        /// <summary>
        /// Password for the certificate resource, read from Enum_local when the instance is
        /// created.
        /// </summary>
        protected string _password = Enum_local.Password;
        private string mutexName_Signal = "mutex_signal";
        /// <summary>
        /// Bit mask for AuthType; auth stops an automatic login when this bit is clear.
        /// </summary>
        private int is_Normal = 1;

        /// <summary>
        /// Constructor
        /// </summary>
        public AuthClient(BackgroundWorker _bgwoker)
        {
            this.bgwoker = _bgwoker;
        }

        /// <summary>
        /// Webサーバーへ認証情報を送信する
        /// </summary>
        public bool auth(string name, string pass, string group, bool autoAuth)
        {
            Log_util _Log_util =new Log_util();
            ixMark_config_auth ixconf = new ixMark_config_auth();
            string param = "";
            System.Collections.Hashtable data = new System.Collections.Hashtable();
            // Loaded into the machine key store and reused for every request of this login,
            // including the file downloads.
            var cert = new System.Security.Cryptography.X509Certificates.X509Certificate2(Properties.Resources.ixmark_auth_ixmark_fairway_ne_jp, _password, System.Security.Cryptography.X509Certificates.X509KeyStorageFlags.MachineKeySet);
            string savepath = Enum_local.FilePath;

            //savepathが存在しなければ作成する
            if (System.IO.Directory.Exists(savepath) == false)
            {
                // Permissions are changed only when the folder is newly created. The three folder
                // levels under CommonApplicationData are opened to everyone, and a folder that
                // already exists keeps its current ACL.
                System.IO.Directory.CreateDirectory(savepath);
                // 全ユーザーにフォルダの権限を付与する
                Folder_add_everyone(Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData) + "\\ixMark");
                Folder_add_everyone(Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData) + "\\ixMark\\ixMark");
                Folder_add_everyone(Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData) + "\\ixMark\\ixMark\\config");
            }

            // Only four keys are read below; the dictionary's user_id entry is not sent.
            Dictionary<string, string> pc_info = _Log_util.Get_PC_Info();
            data["user_id"] = name;
            data["group_name"] = group;
            data["password"] = pass;
            data["device_type"] = "1";
            data["app_ver"] = pc_info["assembly_version"];
            data["os_info"] = pc_info["os_info"];
            data["mac_address"] = pc_info["mac_address"];
            data["ip4_address"] = pc_info["ip4_address"];
            data["log_message"] = "";

            // Produces key=value pairs joined by '&' with URL-encoded values and a trailing '&'.
            // Hashtable enumeration order is unspecified, so field order in the body can vary.
            foreach (var x in data.Keys)
            {
                param += string.Format("{0}={1}&", x, WebUtility.UrlEncode((string)data[x]));
            }
            //通信ドメイン取得
            DataContractJsonSerializer ADserializer = new DataContractJsonSerializer(typeof(AuthDomain));
            // The response text is turned back into UTF-16 bytes for the JSON serializer. Both
            // requests send the identical param body.
            MemoryStream ADstream = new MemoryStream(System.Text.Encoding.Unicode.GetBytes(get_Response(url, System.Text.Encoding.ASCII.GetBytes(param), cert)));
            AuthDomain authDomain = (AuthDomain)ADserializer.ReadObject(ADstream);
            // Stored globally because download_files builds its list URL from
            // Enum_local.AuthDomain, and each Log_util reads it when constructed. The _Log_util
            // created above therefore still holds the earlier domain.
            Enum_local.AuthDomain = authDomain.URL;
            //ユーザー認証
            DataContractJsonSerializer serializer = new DataContractJsonSerializer(typeof(AuthShare));
            MemoryStream stream = new MemoryStream(System.Text.Encoding.Unicode.GetBytes(get_Response(authDomain.URL + "/auth/login", System.Text.Encoding.ASCII.GetBytes(param), cert)));
            AuthShare AuthInfo = (AuthShare)serializer.ReadObject(stream);
            //Tokenをグローバル変数へ格納
            Enum_local.Token = AuthInfo.token;
            //認証NGの場合
            if (AuthInfo.code == "403" || AuthInfo.code == "401" || AuthInfo.code == "404")
            {
                if (Enum_local.Login_type == "1")
                {
                    Enum_local.MsgNum = 1;

                }
                else if (Enum_local.Login_type == "2")
                {
                    Enum_local.MsgNum = 2;
                }
                return false;
            }
            Enum_local.UID = AuthInfo.user_name;
            Enum_local.AuthType = AuthInfo.auth_type;

            //ダウンロードフラグがオンならばダウンロード開始
            if (AuthInfo.is_download == "1")
            {

                if (download_files(AuthInfo, savepath, cert) == false)
                {
                    return false;
                }
            }
            //ファイルチェック
            else if (this.checkFile(savepath, AuthInfo) == false)
            {
                //チェック失敗の場合はダウンロード開始
                if (download_files(AuthInfo, savepath, cert) == false)
                {
                    return false;
                }
            }
            // The config is rewritten on every successful login, so its encrypted password always
            // matches the one just sent.
            if (File.Exists(savepath + "\\ixMark_config.xml") == true)
            {
                File.Delete(savepath + "\\ixMark_config.xml");
            }
            create_config(savepath + "\\ixMark_config.xml", AuthInfo, pass);

            // With autoAuth, an AuthType without bit 1 (for example 4) gives 4 & 1 = 0. Such a
            // login stops here after the files and config are written, and auth returns false
            // without launching anything.
            if ((Enum_local.AuthType & is_Normal) != is_Normal && autoAuth == true)
            {
                return false;
            }

            //is_downloadがゼロならば無条件でixMarkを起動
            if (AuthInfo.is_download == "0")
            {
                start_ixMark();
            }
            else
            {
                // The default button is No. Yes only sets IsUpdate to "1" and returns true without
                // launching; No or any other result launches immediately.
                DialogResult result = MessageBox.Show("ixMarkの新しいバージョンがリリースされました。\n更新しますか？", "ixMark 確認", MessageBoxButtons.YesNo, MessageBoxIcon.Asterisk, MessageBoxDefaultButton.Button2, (MessageBoxOptions)0x40000);
                if (result == DialogResult.Yes)
                {
                    Enum_local.IsUpdate = "1";
                    
                }
                else if (result == DialogResult.No)
                {
                    start_ixMark();
                }
                else
                {
                    start_ixMark();
                }
            }

            return true;
        }

        /// <summary>
        /// The named mutex is created before ixMark.exe starts, and the token is passed as the
        /// program's only argument. The loop then polls once per second for the mutex named by
        /// mutexName_Signal. The process exits as soon as that mutex exists, or after 60 failed
        /// polls (about a minute) with MsgNum set to 3; the mutex fields are held until the exit.
        /// </summary>
        public void start_ixMark()
        {
            String assemblyLocation = Assembly.GetExecutingAssembly().Location;
            if ((Enum_local.AuthType & Auth_Dongle )== Auth_Dongle)
            {
                mt_Dongle = new Mutex(false, mutexName_Dongle);
            }
            else
            {
                mt = new Mutex(false, mutexName);
            }
            System.Diagnostics.Process.Start(Path.GetDirectoryName(assemblyLocation) + "\\ixMark.exe", Enum_local.Token);
            int cnt = 0;

            while (Mutex.TryOpenExisting(mutexName_Signal,out res)==false)
            {
                Thread.Sleep(1000);
                cnt++;
                if (cnt == 60)
                {
                    Enum_local.MsgNum = 3;
                    Environment.Exit(0);
                }
            }
            Environment.Exit(0);
        }

        /// <summary>
        /// ファイルダウンロードメソッド
        /// 証明書をリクエストに付与してダウンロードします
        /// </summary>
        /// <param name="url">ダウンロードしたいファイルのURL</param>
        /// <param name="savepath">保存したいパス</param>
        /// <param name="cert">Webリクエストに使用している証明書</param>
        /// <returns>成功失敗</returns>
        public bool download_file(string url, string savepath, X509Certificate2 cert)
        {
            // Streams the body to savepath in 8 KB chunks, overwriting any existing file, and
            // reports the cumulative percentage after each chunk. The method returns true on every
            // normal completion; network and file errors surface as exceptions, and download_files
            // relies on its MD5 check to detect a bad file.
            var request = (HttpWebRequest)WebRequest.Create(url);
            request.Credentials = CredentialCache.DefaultCredentials;
            request.ClientCertificates.Add(cert);
            using (var response = (HttpWebResponse)request.GetResponse())
            {
                long size = response.ContentLength;
                long sum = 0;
                var responseStream = response.GetResponseStream();
                using (var fileStream = new FileStream(savepath, FileMode.Create, FileAccess.Write))
                {
                    var buffer = new byte[8192];

                
                    while (true)
                    {
                        var readSize = responseStream.Read(buffer, 0, buffer.Length);
                        if (readSize == 0)
                        {
                            break;
                        }
                        fileStream.Write(buffer, 0, readSize);
                        sum += readSize;
                        // Example: 20000 of 40000 bytes gives 2000000 / 40000 = 50. Without a
                        // Content-Length the length is -1 and the value stays 0; if more bytes
                        // arrive than announced, the value is capped at 100.
                        int per = size > 0 ? (int)(((sum * 100) / size)) : 0;
                        if (per > 100)
                        {
                            per = 100;
                        }
                        bgwoker.ReportProgress(per);
                    }

                    fileStream.Close();
                    responseStream.Close();
                }
                // Runs after the using block has closed the file, so the ACL change does not meet
                // an open handle.
                File_add_everyone(savepath);
            }

            return true;
        }

        /// <summary>
        /// POSTリクエストを送信してレスポンスを取得する
        /// </summary>
        /// <param name="url">送信先のURL</param>
        /// <param name="data">送信するデータ</param>
        /// <param name="cert">Webリクエストに使用している証明書</param>
        /// <returns>レスポンス文字列</returns>
        public string get_Response(string url, byte[] data, X509Certificate2 cert)
        {
            // Posts data form-encoded with the client certificate and returns the whole reply as
            // text. GetResponse throws WebException on a non-success HTTP status, so the
            // 401/403/404 checks in auth only see a code carried inside a successful body.
            string ret;
            var request = (HttpWebRequest)WebRequest.Create(url);
            request.Credentials = CredentialCache.DefaultCredentials;
            request.Method = "POST";
            request.ContentType = "application/x-www-form-urlencoded";
            request.ContentLength = data.Length;
            request.ClientCertificates.Add(cert);

            using (var requestStream = request.GetRequestStream())
            {
                requestStream.Write(data, 0, data.Length);
                requestStream.Close();
            }
            using (var response = (HttpWebResponse)request.GetResponse())
            {
                using (var responseStream = new StreamReader(response.GetResponseStream()))
                {
                    ret = responseStream.ReadToEnd();
                    if (ret == null)
                    {
                        return "";
                    }

                }
            }

            return ret;
        }

        /// <summary>
        /// ixMark_config.xml作成
        /// </summary>
        /// <param name="savepath">保存したいパス</param>
        /// <param name="json">保存したいデータ</param>
        /// <param name="password">保存したいデータ</param>
        public bool create_config(string savepath, AuthShare json, string password)
        {
            // The login results are stored as key/value pairs. config names the same
            // user_name.conf file that checkFile requires, and grp, uid and username all take
            // user_name.
            Hashtable hash = new Hashtable
            {
                { "url", json.tb_url },
                { "config", json.user_name + ".conf" },
                { "uid", json.user_name },
                { "grp", json.user_name },
                { "password", EncryptPassword(password) },
                { "management_ip", json.vpn_manage_ip },
                { "management_port", json.vpn_manage_port },
                { "fsc_path", json.mount_path },
                { "username", json.user_name },
                { "share_url_base", json.share_domain },
                { "notify_url", json.notify_url },
                { "auth_type", json.auth_type.ToString() },
                { "login_type", Enum_local.Login_type },
                { "is_menu", json.menu_type.ToString() },
                { "authDomain", Enum_local.AuthDomain },
                { "selectDrive", Enum_local.SelectDrive }
            };
            // The Hashtable is flattened because XmlSerializer accepts the DictionaryEntry array;
            // entry order in the file follows Hashtable enumeration and can vary.
            DictionaryEntry[] entries = ConvertHashtableToArray(hash);
            XmlSerializer serializer = new XmlSerializer(typeof(DictionaryEntry[]));
            // Overwrites the file (append is false) and writes UTF-8 without a byte order mark.
            StreamWriter Sw = new StreamWriter(
                savepath,
                false,
                new UTF8Encoding(false));

            serializer.Serialize(Sw, entries);
            Sw.Close();
            File_add_everyone(savepath);
            return true;
        }
        /// <summary>
        /// 各ファイルダウンロード
        /// </summary>
        /// <param name="dataAuthInfo">認証情報</param>
        /// <param name="filepath">保存したいパス</param>
        /// <param name="cert">Webリクエストに使用している証明書</param>
        public bool download_files(AuthShare dataAuthInfo, string filepath, X509Certificate2 cert)
        {
            // The token is the only form field. The list reply holds JSON strings, each parsed
            // again as an AuthDownload. A rejected file name or a hash mismatch removes the
            // per-user certificate, key and conf files, sets MsgNum to 4 and returns false. Files
            // already saved before that point stay in the folder.
            string param = "";
            System.Collections.Hashtable data = new System.Collections.Hashtable();
            data["token"] = dataAuthInfo.token;
            foreach (var x in data.Keys)
            {
                param += string.Format("{0}={1}&", x, WebUtility.UrlEncode((string)data[x]));
            }
            //ダウンロード一覧取得
            DataContractJsonSerializer serializer = new DataContractJsonSerializer(typeof(AuthDownloadList));
            MemoryStream stream = new MemoryStream(System.Text.Encoding.Unicode.GetBytes(get_Response(Enum_local.AuthDomain + "/download/list", System.Text.Encoding.ASCII.GetBytes(param), cert)));
            AuthDownloadList AuthDownloadInfo = (AuthDownloadList)serializer.ReadObject(stream);
            // DLMaxCount is the total file count; DLNum below counts up from its current value and
            // is not reset in this method.
            Enum_local.DLMaxCount = AuthDownloadInfo.list.Length;
            bgwoker.ReportProgress(-1);
            // Starts with one null slot. Array.Resize(cnt + 1) leaves the size at 1 for the first
            // match, which fills slot 0, and each later match adds one slot. With no executable
            // files, IsExecList ends as a single null element.
            string[] IsExecList = new string[1];
            int cnt = 0;

            foreach (var _json in AuthDownloadInfo.list)
            {
                DataContractJsonSerializer serializer2 = new DataContractJsonSerializer(typeof(AuthDownload));
                MemoryStream stream2 = new MemoryStream(System.Text.Encoding.Unicode.GetBytes(_json));
                AuthDownload AuthDownloadInfo2 = (AuthDownload)serializer2.ReadObject(stream2);
                Enum_local.DLNum++;
                bgwoker.ReportProgress(-3);
                // A name that resolves outside filepath gets the same cleanup and return as a hash
                // mismatch, before any download begins.
                string downloadPath = Resolve_download_path(filepath, AuthDownloadInfo2.file_name);
                if (downloadPath == null)
                {
                    deleteconfigFile(filepath, dataAuthInfo.user_name);
                    Enum_local.MsgNum = 4;
                    return false;
                }
                download_file(AuthDownloadInfo2.download_url, downloadPath, cert);
                MD5 md5 = MD5.Create();
                byte[] bytes;
                using (FileStream file = System.IO.File.Open(downloadPath, FileMode.Open, FileAccess.Read))
                {
                    bytes = md5.ComputeHash(file);
                }
                // 16進数に変換する
                var result = new StringBuilder();
                // Lowercase two-digit hex, for example byte 0x0A becomes "0a". The comparison
                // below is case-sensitive, so MD5hash must be lowercase as well.
                foreach (var temp in bytes)
                {
                    result.Append(temp.ToString("x2"));
                }
                if (result.ToString() != AuthDownloadInfo2.MD5hash)
                {
                    deleteconfigFile(filepath, dataAuthInfo.user_name);
                    Enum_local.MsgNum = 4;
                    return false;
                }
                if (AuthDownloadInfo2.is_exec == "1")
                {
                    Array.Resize(ref IsExecList, cnt + 1);
                    IsExecList[cnt] = AuthDownloadInfo2.file_name;
                    cnt++;
                }
            }
            bgwoker.ReportProgress(-4);
            Enum_local.IsExecList = IsExecList;
            // Is_restart is only ever set to "1" here; any other value leaves its previous state
            // unchanged.
            if (AuthDownloadInfo.is_restart == "1")
            {
                Enum_local.Is_restart = "1";
            }
            return true;
        }

        /// <summary>
        /// 保存フォルダ内のファイルパスを取得する（フォルダ外の場合はnull）
        /// </summary>
        private static string Resolve_download_path(string basepath, string file_name)
        {
            // GetFullPath resolves ".." segments before the prefix test. With base C:\d, "a.conf"
            // gives C:\d\a.conf, which is accepted. "..\x.exe" gives C:\x.exe, which lacks the
            // C:\d\ prefix and returns null. "." gives C:\d, which is no longer than the root and
            // also returns null. The prefix test ignores case, like Windows paths.
            if (string.IsNullOrEmpty(file_name))
            {
                return null;
            }
            string root = Path.GetFullPath(basepath + "\\");
            string full = Path.GetFullPath(basepath + "\\" + file_name);
            if (!full.StartsWith(root, StringComparison.OrdinalIgnoreCase) || full.Length <= root.Length)
            {
                return null;
            }
            return full;
        }

        public static DictionaryEntry[] ConvertHashtableToArray(Hashtable ht)
        {
            // Copies the entries in Hashtable enumeration order; an empty table yields an empty
            // array.
            DictionaryEntry[] entries =
                new DictionaryEntry[ht.Count];
            int i = 0;

            foreach (DictionaryEntry entry in ht)
            {
                entries[i] = entry;
                i++;
            }

            return entries;
        }
        /// <summary>
        /// パスワードを暗号化する
        /// </summary>
        /// <param name="password">暗号化したいパスワード</param>
        public string EncryptPassword(string password)
        {
            // KeySize 256 with BlockSize 128 selects AES-256. The password is written as UTF-8
            // through the StreamWriter, padded with PKCS7, and the cipher bytes are returned as
            // Base64.
            byte[] key = System.Text.Encoding.ASCII.GetBytes("YOUR_32_BYTE_ENCRYPTION_KEY_HERE");
            byte[] iv = { 0x64, 0x4b, 0x38, 0x72, 0x68, 0x78, 0x38, 0x41, 0x48, 0x6b, 0x38, 0x34, 0x6b, 0x68, 0x65, 0x61 };

            using (RijndaelManaged rijndael = new RijndaelManaged
            {
                Mode = CipherMode.ECB,
                BlockSize = 128,
                KeySize = 256,
                Padding = PaddingMode.PKCS7,
                Key = key,
                IV = iv,

            })
            {
                var encryptor = rijndael.CreateEncryptor(rijndael.Key, rijndael.IV);
                using (var mStream = new MemoryStream())
                {
                    using (var cStream = new CryptoStream(mStream, encryptor, CryptoStreamMode.Write))
                    {
                        // Disposing the StreamWriter also disposes the CryptoStream, which writes
                        // the final padded block and closes mStream. MemoryStream.ToArray still
                        // returns the bytes after the stream is closed.
                        using (var sw = new StreamWriter(cStream))
                        {
                            sw.Write(password);
                            sw.Flush();
                        }

                        return Convert.ToBase64String(mStream.ToArray());
                    }
                }
            }
        }


        /// <summary>
        /// ファイルチェック用
        /// </summary>
        /// <param name="checkpath">チェックしたいパス</param>
        /// <param name="json">認証情報</param>
        public bool checkFile(string checkpath, AuthShare json)
        {
            // All five files must exist: the config, the CA certificate, and the user's .key, .crt
            // and .conf. If even one is missing, every file and subfolder in checkpath is deleted,
            // so auth downloads into an empty folder.
            string exPath = checkpath + "\\ixMark_config.xml";
            string caPath = checkpath + "\\extorage-ca.crt";
            string keyPath = checkpath + "\\" + json.user_name + ".key";
            string crtPath = checkpath + "\\" + json.user_name + ".crt";
            string cfgPath = checkpath + "\\" + json.user_name + ".conf";
            if (File.Exists(exPath) == false || File.Exists(caPath) == false || File.Exists(keyPath) == false || File.Exists(crtPath) == false || File.Exists(cfgPath) == false)
            {
                var info = new DirectoryInfo(checkpath);
                foreach (var file in info.GetFiles()) file.Delete();
                foreach (var subfolder in info.GetDirectories()) subfolder.Delete(true);
                return false;
            }
            else
            {
                return true;
            }
        }
        /// <summary>
        /// 設定ファイル削除用
        /// </summary>
        /// <param name="filepath">保存したいパス</param>
        /// <param name="UID">ユーザー名</param>
        private void deleteconfigFile(string filepath, string UID)
        {
            // Removes only the CA certificate and the user's .crt, .key and .conf files;
            // ixMark_config.xml and other downloaded files stay. The existence checks skip files
            // that are already missing.
            if (File.Exists(filepath + "\\extorage-ca.crt") == true)
            {
                File.Delete(filepath + "\\extorage-ca.crt");
            }
            if (File.Exists(filepath + "\\" + UID + ".crt") == true)
            {
                File.Delete(filepath + "\\" + UID + ".crt");
            }
            if (File.Exists(filepath + "\\" + UID + ".key") == true)
            {
                File.Delete(filepath + "\\" + UID + ".key");
            }
            if (File.Exists(filepath + "\\" + UID + ".conf") == true)
            {
                File.Delete(filepath + "\\" + UID + ".conf");
            }
        }

        /// <summary>
        /// 全ユーザーにファイルアクセス・編集権を付与する
        /// </summary>
        private void File_add_everyone(string path)
        {
            // Does nothing on non-NT platforms. AddAccessRule adds a Modify grant to the rules
            // already on the file.
            if (Environment.OSVersion.Platform != PlatformID.Win32NT)
            {
                return;
            }
            // 「ファイルの書き込み」権限で登録する
            FileSystemAccessRule Rule = new FileSystemAccessRule(
                new NTAccount("everyone"),
                FileSystemRights.Modify,
                AccessControlType.Allow);
            FileSecurity fileSecurity = File.GetAccessControl(path);
            fileSecurity.AddAccessRule(Rule);

            File.SetAccessControl(path, fileSecurity);
        }

        /// <summary>
        /// 全ユーザーにフォルダのフルコントロール権を付与する
        /// </summary>
        private void Folder_add_everyone(string path)
        {
            // SetAccessRule replaces any existing Allow rules for the same account with
            // FullControl. The rule is inherited by subfolders and files, so files created later
            // are covered too.
            if (Environment.OSVersion.Platform != PlatformID.Win32NT)
            {
                return;
            }
            // 「フルコントロール」権限で登録する
            FileSystemAccessRule Rule = new FileSystemAccessRule(
                new NTAccount("everyone"),
                FileSystemRights.FullControl,
                InheritanceFlags.ContainerInherit | InheritanceFlags.ObjectInherit,
                PropagationFlags.None,
                AccessControlType.Allow);
            DirectorySecurity Security = Directory.GetAccessControl(path);
            Security.SetAccessRule(Rule);

            Directory.SetAccessControl(path, Security);
        }

        // 認証ドメイン取得
        [DataContract]
        public class AuthDomain
        {
            /// <summary>
            /// URL becomes the base for the login, download-list and log endpoints.
            /// </summary>
            [DataMember]
            public string URL { get; set; }
            [DataMember]
            public string code { get; set; }
            [DataMember]
            public string message { get; set; }

        }

        //　認証情報取得
        [DataContract]
        public class AuthShare
        {
            [DataMember]
            public string user_name { get; set; }
            /// <summary>
            /// Bit field tested with is_Normal (1) in auth and Auth_Dongle (4) in start_ixMark.
            /// </summary>
            [DataMember]
            public int auth_type { get; set; }
            [DataMember]
            public int menu_type { get; set; }
            [DataMember]
            public string tb_url { get; set; }
            [DataMember]
            public string share_domain { get; set; }
            [DataMember]
            public string notify_url { get; set; }
            [DataMember]
            public string mount_path { get; set; }
            [DataMember]
            public string vpn_manage_port { get; set; }
            [DataMember]
            public string vpn_manage_ip { get; set; }
            /// <summary>
            /// Compared as the strings "0" and "1", not as numbers.
            /// </summary>
            [DataMember]
            public string is_download { get; set; }
            [DataMember]
            public string token { get; set; }
            /// <summary>
            /// auth treats only 401, 403 and 404 as a failed login.
            /// </summary>
            [DataMember]
            public string code { get; set; }
            [DataMember]
            public string message { get; set; }
        }

        //　ダウンロード一覧取得
        [DataContract]
        public class AuthDownloadList
        {
            [DataMember]
            public string code { get; set; }
            [DataMember]
            public string message { get; set; }
            [DataMember]
            public string is_restart { get; set; }
            /// <summary>
            /// Each element is itself a JSON object in string form, parsed separately into
            /// AuthDownload.
            /// </summary>
            [DataMember]
            public string[] list { get; set; }
        }
           
        [DataContract]
        public class AuthDownload
        {
            [DataMember]
            public string download_url { get; set; }
            [DataMember]
            public string is_exec { get; set; }
            [DataMember]
            public string file_name { get; set; }
            /// <summary>
            /// Lowercase hex digest, compared exactly with the file's computed MD5.
            /// </summary>
            [DataMember]
            public string MD5hash { get; set; }

        }
    }
}
