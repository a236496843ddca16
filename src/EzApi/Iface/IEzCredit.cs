namespace EzApi.Iface
{
    /// <summary>
    /// The card-payment client that CreditCard implements.
    /// </summary>
    public interface IEzCredit
    {
    }
}
