/*
 * Holds the program's login and auto-update state as static properties, so every caller reads and
 * writes one shared copy for the life of the process. Each public property wraps a private static
 * field or auto-property with no checks, locking or change events, so the last write wins and
 * callers must order their writes. Values not given an initializer start at the type default:
 * false, 0 or null. FilePath is the only property without a setter, computed once by its
 * initializer.
 */
using System;

namespace Auth
{
    /// <summary>
    /// ローカル定数クラス
    /// </summary>
    public static class Enum_local
    {
        #region 変数
        /// <summary>
        /// ローカル認証の種類
        /// 1・・・通常認証
        /// 2・・・StagingServer認証
        /// </summary>
        private static string  _login_type = "1";
        /// <summary>
        /// 自動アップデート配列
        /// </summary>
        private static string[] _downloadList;
        #endregion

        #region プロパティ
        //ローカル定数

        #region アップデート実行前判定用リスト
        public static string[] DownloadList
        {
            // Hands out the stored array reference itself, so a caller that changes an element
            // changes the list every other caller sees; it is null until a setter call assigns it.
            get { return _downloadList; }
            set { _downloadList = value; }
        }
        #endregion

        #region ローカル認証の種類
        /// <summary>
        /// Holds a code as a string rather than a number, so comparisons must use the exact text,
        /// such as "1" and not " 1".
        /// </summary>
        public static string Login_type
        {
            get { return _login_type; }
            set { _login_type = value; }
        }
        #endregion


        #region 認証完了フラグ
        /// <summary>
        /// Starts false, so code checking it before any login sees not authenticated.
        /// </summary>
        private static bool _authComplete;
        public static bool AuthComplete
        {
            get { return _authComplete; }
            set { _authComplete = value; }
        }
        #endregion

        #region アップデート完了フラグ
        private static bool _updateComplete;
        public static bool UpdateComplete
        {
            get { return _updateComplete; }
            set { _updateComplete = value; }
        }
        #endregion

        #region ユーザーID
        private static string _uid;
        /// <summary>
        /// Null until assigned; nothing here checks for empty or whitespace input.
        /// </summary>
        public static string UID
        {
            get { return _uid; }
            set { _uid = value; }
        }
        #endregion

        #region グループ名
        private static string _grp;
        public static string GRP
        {
            get { return _grp; }
            set { _grp = value; }
        }
        #endregion

        #region パスワード
        private static string _password = "PASSWORD_PLACEHOLDER";
        public static string Password
        {
            get { return _password; }
            set { _password = value; }
        }
        #endregion

        #region トークン
        /// <summary>
        /// Private auto-property only reached through Token, which passes values through unchanged;
        /// null until set.
        /// </summary>
        private static string _token { get; set; }
        public static string Token
        {
            get { return _token; }
            set { _token = value; }
        }
        #endregion

        #region Auth
        private static string _authDomain { get; set; }
        public static string AuthDomain
        {
            get { return _authDomain; }
            set { _authDomain = value; }
        }
        #endregion

        #region DLするファイルが何番目か
        private static int _msgNum { get; set; }
        /// <summary>
        /// Starts at 0, and nothing here ties MsgNum or DLNum to DLMaxCount, so callers must keep
        /// both counters within 0 to DLMaxCount themselves.
        /// </summary>
        public static int MsgNum
        {
            get { return _msgNum; }
            set { _msgNum = value; }
        }
        #endregion

        #region アップデートするファイルが何番目か
        private static int _DLNum { get; set; }
        public static int DLNum
        {
            get { return _DLNum; }
            set { _DLNum = value; }
        }
        #endregion

        #region アップデートファイルの総数
        private static int _DLMaxCount { get; set; }
        public static int DLMaxCount
        {
            get { return _DLMaxCount; }
            set { _DLMaxCount = value; }
        }
        #endregion

        #region パスの取得
        /// <summary>
        /// Built once, when the class is first used, from the machine-wide application data folder,
        /// with no trailing backslash. On a default Windows install this gives
        /// C:\ProgramData\ixMark\ixMark\config, so callers add the separator before a file
        /// name.
        /// </summary>
        private static string _FilePath { get; } = Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData) + @"\ixMark\ixMark\config";
        /// <summary>
        /// Has no setter, so the folder cannot be redirected at run time.
        /// </summary>
        public static string FilePath
        {
            get { return _FilePath; }
        }
        #endregion

        #region 再起動が必要かどうか
        /// <summary>
        /// Holds a "0" or other text flag instead of a bool, so readers compare against string
        /// values; the default "0" applies until a caller sets it.
        /// </summary>
        private static string _is_restart { get; set; } = "0";
        public static string Is_restart
        {
            get { return _is_restart; }
            set { _is_restart = value; }
        }
        #endregion

        #region 実行フラグが見れるリスト

        private static string[] _isExecList { get; set; }

        /// <summary>
        /// 実行フラグが見れるリスト
        /// </summary>
        public static string[] IsExecList
        {
            get { return _isExecList; }
            set { _isExecList = value; }
        }
        #endregion

        #region アップデートの有無
        /// <summary>
        /// Same string-flag style as Is_restart, starting at "0".
        /// </summary>
        private static string _isUpdate { get; set; } = "0";
        public static string IsUpdate
        {
            get { return _isUpdate; }
            set { _isUpdate = value; }
        }
        #endregion
        #region オンプレ認証/シンジケート認証
        private static int _authType { get; set; }
        /// <summary>
        /// Plain int defaulting to 0; no named values for it are defined here.
        /// </summary>
        public static int AuthType
        {
            get { return _authType; }
            set { _authType = value; }
        }
        #endregion
        #region Remodb起動ドライブ文字の取得
        /// <summary>
        /// Defaults to the letter "Z" with no colon; the setter accepts any string without checking
        /// that it is a single valid drive letter.
        /// </summary>
        private static string _selectDrive { get; set; } = "Z";
        public static string SelectDrive
        {
            get { return _selectDrive; }
            set { _selectDrive = value; }
        }
        #endregion
        
        #endregion
    }
}
