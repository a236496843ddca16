namespace TorteLin.External.Services.SignDoc.ToSign
{
    /// <summary>
    /// Entries of a reply's APIResponse list; SUCCESS marks a call that worked.
    /// </summary>
    public enum EApiResponses
    {
        SUCCESS
    }
}
