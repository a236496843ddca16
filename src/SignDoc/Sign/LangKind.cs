namespace TorteLin.External.Services.SignDoc.Sign
{
    /// <summary>
    /// Values of DocumentClient.Lang; 0 is right to left.
    /// </summary>
    public static class LangKind
    {
        public const short Rtl = 0;
    }
}
