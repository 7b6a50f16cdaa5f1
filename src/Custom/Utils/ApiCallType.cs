namespace Custom.Utils
{
    /// <summary>
    /// The web service calls that WebApiWrapper.doApiCall dispatches on.
    /// </summary>
    public enum ApiCallType
    {
        Login,
        Logout,
        Search,
        AddMailBlackWhiteListEntry,
        GetRights,
        GetYears,
        GetMail,
        GetMailPlain,
        ReleaseSpamReport,
        GetEnabledProducts,
        SetPrivate,
        GetBody,
        GetAttachment,
        GetEmailClientAddinSettings
    }
}
