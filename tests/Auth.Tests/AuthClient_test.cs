/*
 * Tests AuthClient's local file work without a server. create_config must write the expected
 * key/value entries, and checkFile must keep a complete set of five files but empty the folder
 * when one is missing.
 */
using System;
using System.Collections;
using System.ComponentModel;
using System.IO;
using System.Linq;
using System.Xml.Serialization;
using Xunit;

// Enum_local の状態は静的なので、テストは順に実行する
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Auth.Tests
{
    /// <summary>
    /// サーバーを使わないAuthClientのテスト
    /// </summary>
    public class AuthClient_test : IDisposable
    {
        /// <summary>
        /// xUnit builds a new instance for each test, so each test gets its own empty temporary
        /// folder, which Dispose deletes.
        /// </summary>
        private readonly string dir = Path.Combine(Path.GetTempPath(), "auth_test_" + Guid.NewGuid().ToString("N"));
        private readonly AuthClient client = new AuthClient(new BackgroundWorker { WorkerReportsProgress = true });

        public AuthClient_test()
        {
            Directory.CreateDirectory(dir);
        }

        public void Dispose()
        {
            Directory.Delete(dir, true);
        }

        [Fact]
        public void Create_config_writes_entries_with_encrypted_password()
        {
            // create_config takes authDomain from this static field, which the last assertion
            // checks.
            Enum_local.AuthDomain = "https://auth.ixmark.example";
            var json = new AuthClient.AuthShare { user_name = "user01", auth_type = 1, tb_url = "https://tb.ixmark.example", vpn_manage_port = "7505" };
            string path = dir + "\\ixMark_config.xml";

            Assert.True(client.create_config(path, json, "pass01"));

            DictionaryEntry[] entries;
            using (var reader = new StreamReader(path))
            {
                entries = (DictionaryEntry[])new XmlSerializer(typeof(DictionaryEntry[])).Deserialize(reader);
            }
            // The XML file is an array of DictionaryEntry, turned here into a lookup by key name.
            var config = entries.ToDictionary(x => (string)x.Key, x => x.Value);
            // openssl enc -aes-256-ecb -K (the key in ASCII hex) -base64 of "pass01"
            Assert.Equal("stY3P0O94xuQJ59/YhkC+T==", config["password"]);
            // The config file name is the user name followed by ".conf".
            Assert.Equal("user01.conf", config["config"]);
            Assert.Equal("user01", config["uid"]);
            Assert.Equal("https://tb.ixmark.example", config["url"]);
            Assert.Equal("7505", config["management_port"]);
            // The integer auth_type 1 is stored as the string "1".
            Assert.Equal("1", config["auth_type"]);
            Assert.Equal("https://auth.ixmark.example", config["authDomain"]);
        }

        [Fact]
        public void CheckFile_is_true_with_all_five_files()
        {
            foreach (string name in new[] { "ixMark_config.xml", "extorage-ca.crt", "user01.key", "user01.crt", "user01.conf" })
            {
                File.WriteAllText(dir + "\\" + name, name);
            }

            Assert.True(client.checkFile(dir, new AuthClient.AuthShare { user_name = "user01" }));
            // A successful check leaves all five files in place.
            Assert.Equal(5, Directory.GetFiles(dir).Length);
        }

        [Fact]
        public void CheckFile_with_one_missing_empties_the_folder()
        {
            // user01.conf is left out on purpose.
            foreach (string name in new[] { "ixMark_config.xml", "extorage-ca.crt", "user01.key", "user01.crt" })
            {
                File.WriteAllText(dir + "\\" + name, name);
            }
            // The subfolder shows that the cleanup removes folders as well as files.
            Directory.CreateDirectory(dir + "\\old");

            Assert.False(client.checkFile(dir, new AuthClient.AuthShare { user_name = "user01" }));
            // The folder itself remains, but everything inside it is gone.
            Assert.Empty(Directory.GetFileSystemEntries(dir));
        }
    }
}
