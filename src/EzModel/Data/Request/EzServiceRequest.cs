namespace EzModel.Data.Request
{
    /// <summary>
    /// Body of the PMS test call; the service answers with what it was sent.
    /// </summary>
    public class EzServiceRequest
    {
    }
}
