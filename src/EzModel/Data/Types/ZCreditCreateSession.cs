namespace EzModel.Data.Types
{
    /// <summary>
    /// Body and reply of the card service's CreateSession call.
    /// </summary>
    public class ZCreditCreateSessionRequest
    {
    }

    public class ZCreditCreateSessionResponse
    {
    }
}
