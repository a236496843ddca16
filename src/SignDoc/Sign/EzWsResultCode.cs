namespace TorteLin.External.Services.SignDoc.Sign
{
    /// <summary>
    /// Result of a signing call: SUCCESS, or the step that failed.
    /// </summary>
    public enum EzWsResultCode
    {
        SUCCESS,
        LOGIN_MISSING,
        EMAIL_MISSING,
        PHONE_MISSING,
        LOGIN_FAILURE,
        CLIENT_FAILURE,
        FILE_FAILURE,
        TASK_FAILURE
    }
}
