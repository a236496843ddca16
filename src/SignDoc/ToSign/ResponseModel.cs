namespace TorteLin.External.Services.SignDoc.ToSign
{
    /// <summary>
    /// Common reply envelope; callers compare Status with "success" and read ResponseObject's JSON
    /// again as the expected type.
    /// </summary>
    public class ResponseModel
    {
        public string Status;
        public string Message;
        public object ResponseObject;
    }
}
