namespace Auth
{
    /// <summary>
    /// メッセージ内容クラス
    /// </summary>
    public static class Message_text
    {
        #region ログインエラーメッセ－ジ
        /// <summary>
        /// ログインエラータイトル
        /// </summary>
        public static string Login_err_title = "ログインエラー";
        /// <summary>
        /// ログインエラー内容
        /// </summary>
        public static string Login_err = "ログインに失敗しました。ユーザID、パスワードをご確認の上、再度ログインして下さい。";
        /// <summary>
        ///　ログインエラー内容2
        /// </summary>
        public static string Login_err2 = "ログインに失敗しました。ユーザID、グループ名、パスワードをご確認の上、再度ログインして下さい。";
        #endregion

        #region アプリ起動エラー
        /// <summary>
        /// アプリ起動エラータイトル
        /// </summary>
        public static string app_start_err_title = "起動エラー";
        /// <summary>
        /// アプリ起動エラー内容
        /// </summary>
        public static string app_start_err = "アプリケーションの起動に失敗しました。再度実行してください。";
        #endregion

        #region 入力チェック
        /// <summary>
        /// 入力チェックタイトル
        /// </summary>
        public static string input_err_title = "入力エラー";
        /// <summary>
        /// ID用
        /// </summary>
        public static string input_err_ID = "ユーザ名が未入力です。";
        /// <summary>
        /// グループ用
        /// </summary>
        public static string input_err_GRP = "グループ名が未入力です。";
        /// <summary>
        /// パスワード用
        /// </summary>
        public static string input_err_PWD = "パスワードが未入力です。";
        /// <summary>
        /// ドライブ文字選択
        /// </summary>
        public static string input_err_selectDrive = "選択したドライブは使用中です。未使用のドライブを選択してください。";

        #endregion

        #region TCP/IPv6の無効化/有効化
        /// <summary>
        /// タイトル
        /// </summary>
        public static string IPv6_title = "TCP/IPv6の無効化/有効化";
        /// <summary>
        /// 無効化内容
        /// </summary>
        public static string IPv6_invalid = "ixMark専用ネットアダプターのTCP/IPv6を無効化しました。";
        /// <summary>
        /// 有効化内容
        /// </summary>
        public static string IPv6_active = "ixMark専用ネットアダプターのTCP/IPv6を有効化しました。";
        #endregion

        #region アップデートエラー
        /// <summary>
        /// タイトル 
        /// </summary>
        public static string update_err_title = "アップデートエラー";
        /// <summary>
        /// 内容
        /// </summary>
        public static string update_err = "ファイルのダウンロードに失敗しました。再度ログインしてください。";


        #endregion

        #region ネットワークエラー

        /// <summary>
        /// タイトル
        /// </summary>
        public static string internet_err_title = "ネットワークエラー";
        /// <summary>
        /// ネットワークエラー内容
        /// </summary>
        public static string internet_err_login = "ネットワークの接続時にエラーが発生しました。ネットワークをご確認の上再度ログインしてください。";

        #endregion

        #region 例外メッセージ
        /// <summary>
        /// This field is public static and not readonly, so an assignment anywhere changes the text
        /// for every later use in the process.
        /// </summary>
        public static string exception_err_title = "エラー";
        /// <summary>
        /// The text has no placeholder and names no cause, so any detail about the exception has to
        /// be shown or logged by the caller.
        /// </summary>
        public static string exception_err = "システム管理者にお問い合わせ下さい。";
        #endregion
    }
}
