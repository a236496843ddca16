namespace TorteLin.External.Services.SignDoc.ToSign
{
    /// <summary>
    /// Login request body and result: Email and Password are posted, and access_token receives the
    /// token on success.
    /// </summary>
    public class LoginModel
    {
        #region Properties

        public string Email { get; set; }

        public string Password { get; set; }

        public string access_token { get; set; }

        #endregion
    }
}
