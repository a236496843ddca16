namespace EzModel.Data.Response
{
    /// <summary>
    /// Reply of the PMS test call.
    /// </summary>
    public class EzServiceResponse
    {
    }
}
