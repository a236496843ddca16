namespace EzModel.Data.Types
{
    /// <summary>
    /// Body of the card service's CommitFullTransaction call; J is the transaction type.
    /// </summary>
    public class ZCreditCommitFullTransactionRequest
    {
        public string J { get; set; }
        public string TransactionSum { get; set; }
    }

    public class ZCreditCommitFullTransactionResponse
    {
    }
}
