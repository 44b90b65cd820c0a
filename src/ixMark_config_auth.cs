namespace Auth
{
    /// <summary>
    /// ixMark設定（認証用）クラス
    /// </summary>
    public class ixMark_config_auth
    {
    }
}
