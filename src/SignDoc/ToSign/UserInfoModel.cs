namespace TorteLin.External.Services.SignDoc.ToSign
{
    /// <summary>
    /// Profile returned by UserInfo.UserInfoGet: contact details, company name, a language id and
    /// an access token.
    /// </summary>
    public class UserInfoModel
    {
        public string Email { get; set; }
        public string CompanyName { get; set; }
        public string Address { get; set; }
        public int? LanguageId { get; set; }
        public string UserName { get; set; }
        public string access_token { get; set; }
    }
}
