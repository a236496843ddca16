namespace EzModel.Data.Types
{
    /// <summary>
    /// Body and reply of the card service's GetTokenData call.
    /// </summary>
    public class ZCreditTokenDataRequest
    {
    }

    public class ZCreditTokenDataResponse
    {
    }
}
