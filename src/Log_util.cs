/*
 * Sends operation and error logs to the auth domain's /log/output endpoint, and gathers machine
 * details for the login request. Each log call builds a URL-encoded form body that includes
 * Enum_local.Token, loads the client certificate, posts the body and discards the reply. log_url
 * is fixed when the object is constructed, so an instance must be created after AuthClient.auth
 * has stored Enum_local.AuthDomain in order to reach the returned domain. Exception_log swallows
 * every failure, while Action_log lets errors reach its caller.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Net;
using System.Net.NetworkInformation;
using System.Reflection;
using System.Security.Cryptography;
using System.Security.Cryptography.X509Certificates;
using System.Security.Policy;
using System.IO;
using System.Diagnostics;
using System.Security.Principal;
using System.Windows.Forms;
using System.Xml.Serialization;
using System.Text;
using Auth.Properties;
using System.Runtime.Serialization.Json;

namespace Auth
{
    class Log_util
    {
        private string log_url = Enum_local.AuthDomain + "/log/output";
        protected string _password = Enum_local.Password;
        public Log_util()
        {
        }
        /// <summary>
        /// Webサーバーへ操作ログを送信する
        /// </summary>
        public void Action_log(string Action)
        {
            // The body carries token and action, with a trailing '&'; field order follows
            // Hashtable enumeration.
            string param = "";
            System.Collections.Hashtable data = new System.Collections.Hashtable();
            var cert = new System.Security.Cryptography.X509Certificates.X509Certificate2(Properties.Resources.ixmark_auth_ixmark_fairway_ne_jp, _password, System.Security.Cryptography.X509Certificates.X509KeyStorageFlags.MachineKeySet);
            data["token"] = Enum_local.Token;
            data["action"] = Action;
            foreach (var x in data.Keys)
            {
                param += string.Format("{0}={1}&", x, WebUtility.UrlEncode((string)data[x]));
            }
            byte[] bytes = System.Text.Encoding.ASCII.GetBytes(param);
            var request = (HttpWebRequest)WebRequest.Create(log_url);
            request.Credentials = CredentialCache.DefaultCredentials;
            request.Method = "POST";
            request.ContentType = "application/x-www-form-urlencoded";
            request.ContentLength = bytes.Length;
            request.ClientCertificates.Add(cert);

            using (var requestStream = request.GetRequestStream())
            {
                requestStream.Write(bytes, 0, bytes.Length);
                requestStream.Close();
            }

            using (var response = (HttpWebResponse)request.GetResponse())
            {
                using (var responseStream = new StreamReader(response.GetResponseStream()))
                {
                    // The reply is read and discarded. A non-success status throws from
                    // GetResponse and is not caught here.
                    responseStream.ReadToEnd();
                }
            }

        }
        /// <summary>
        /// Webサーバーへエラーログを送信する
        /// </summary>
        public void Exception_log(Exception ex)
        {
            // Any failure while reporting, from loading the certificate to the network call, is
            // caught and ignored, so logging an error never raises a second exception.
            try
            {
                string param = "";
                System.Collections.Hashtable data = new System.Collections.Hashtable();
                var cert = new System.Security.Cryptography.X509Certificates.X509Certificate2(Properties.Resources.ixmark_auth_ixmark_fairway_ne_jp, _password, System.Security.Cryptography.X509Certificates.X509KeyStorageFlags.MachineKeySet);
                data["action"] = "error";
                data["token"] = Enum_local.Token;
                // Only the exception message is sent, not its type or stack trace.
                data["log_message"] = ex.Message;
                foreach (var x in data.Keys)
                {
                    param += string.Format("{0}={1}&", x, WebUtility.UrlEncode((string)data[x]));
                }
                byte[] bytes = System.Text.Encoding.ASCII.GetBytes(param);
                var request = (HttpWebRequest)WebRequest.Create(log_url);
                request.Credentials = CredentialCache.DefaultCredentials;
                request.Method = "POST";
                request.ContentType = "application/x-www-form-urlencoded";
                request.ContentLength = bytes.Length;
                request.ClientCertificates.Add(cert);

                using (var requestStream = request.GetRequestStream())
                {
                    requestStream.Write(bytes, 0, bytes.Length);
                    requestStream.Close();
                }

                using (var response = (HttpWebResponse)request.GetResponse())
                {
                    using (var responseStream = new StreamReader(response.GetResponseStream()))
                    {
                        responseStream.ReadToEnd();
                    }
                }
            }
            catch (Exception)
            {

            }
        }
        /// <summary>
        /// PCの情報取得
        /// </summary>
        public Dictionary<string, string> Get_PC_Info()
        {
            System.OperatingSystem os = Environment.OSVersion;
            NetworkInterface[] ifcs = NetworkInterface.GetAllNetworkInterfaces();
            string assemblyLocation = Assembly.GetExecutingAssembly().Location;
            FileVersionInfo _FileVersionInfo =
                FileVersionInfo.GetVersionInfo(Path.GetDirectoryName(assemblyLocation) + "\\ixMark.exe");
            string macAddr = "";
            string IP4 = "";
            bool is_127 = false;

            foreach (NetworkInterface ifc in ifcs)
            {

                if (ifc.OperationalStatus == OperationalStatus.Up)
                {
                    // Reset for each interface so a loopback seen earlier does not suppress a
                    // later adapter's MAC.
                    is_127 = false;
                    foreach (UnicastIPAddressInformation ifs in ifc.GetIPProperties().UnicastAddresses)
                    {
                        if (ifs.Address.AddressFamily.ToString() == "InterNetwork")
                        {
                            if (ifs.Address.ToString() == "127.0.0.1")
                            {
                                is_127 = true;
                            }
                            else
                            {
                                IP4 = IP4 + ifs.Address.ToString() + " ";
                            }
                        }
                    }
                    if (is_127 == false)
                    {
                        macAddr = macAddr + ifc.GetPhysicalAddress().ToString() + " ";
                    }

                }
            }
            Dictionary<string, string> ret = new Dictionary<string, string>() {
                {"user_id" , Enum_local.UID },
                {"os_info" , os.ToString() },
                {"mac_address" , macAddr },
                {"ip4_address" , IP4 },
                {"assembly_version" , _FileVersionInfo.FileVersion.ToString() }
            };
            return ret;
        }
    }
}
