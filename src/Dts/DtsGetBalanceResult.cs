/*
 * Shape of the GetBalance reply: a Result carrying codes and messages, the matched Customer, and
 * the Items found. Result and Customer also appear in the cancel and use-benefits results. Every
 * field is a string, so numeric values arrive unparsed.
 */
using System.Collections.Generic;

namespace TorteLin.External.Services.Dts
{
    public class DtsGetBalanceResult
    {
        public Result Result { get; set; }
        public Customer Customer { get; set; }
        public string DtsConfirmationNumber { get; set; }
        public string ConfirmationOrganizationId { get; set; }
        public List<Item> Items { get; set; }
    }

    public class Result
    {
        public string ResultCode { get; set; }
        public string ResultMessage { get; set; }
        public string ResultFriendlyMessage { get; set; }
    }

    public class Customer
    {
        public string OrganizationId { get; set; }
        public string OrganizationName { get; set; }
        public string MemberId { get; set; }
        public string FirstName { get; set; }
        public string LastName { get; set; }
    }

    public class Item
    {
        public string OrganizationId { get; set; }
        public string BusinessName { get; set; }
        public string FullBarCode { get; set; }
        public string PosBarcode { get; set; }
        /// <summary>
        /// Quantity is a string here, while UseBenefitsItemRequest takes it as a short, so it must
        /// be parsed when building a use request.
        /// </summary>
        public string Quantity { get; set; }
        public string Name { get; set; }
        public string MemberId { get; set; }
        /// <summary>
        /// Each Split carries a single ChunkLine string.
        /// </summary>
        public List<Split> SplitVarCode { get; set; }
        public string RealizationsHistoryItems { get; set; }
    }

    public class Split
    {
        public string ChunkLine { get; set; }
    }
}
