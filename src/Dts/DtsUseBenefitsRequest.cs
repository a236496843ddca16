/*
 * Request body that HttpDtsUseBenefits posts: terminal details, the Customer and confirmation
 * fields, and the Items to redeem. Each item repeats the barcode, organization and name fields of
 * a balance Item.
 */
using System.Collections.Generic;

namespace TorteLin.External.Services.Dts
{
    public class DtsUseBenefitsRequest
    {
        public UseBenefitsRequest Request { get; set; }

        public Customer Customer { get; set; }

        public string DtsConfirmationNumber { get; set; }

        public string ConfirmationOrganizationId { get; set; }

        public List<UseBenefitsItemRequest> Items { get; set; }
    }

    public class UseBenefitsRequest
    {
        public string ForeignTerminal { get; set; }
        public string TerminalNumber { get; set; }
        public string OriginalRequestId { get; set; }
    }

    public class UseBenefitsItemRequest
    {
        public string OrganizationId { get; set; }
        public string FullBarCode { get; set; }
        public string PosBarcode { get; set; }
        /// <summary>
        /// A short, so quantities must lie between -32768 and 32767.
        /// </summary>
        public short Quantity { get; set; }
        public string Name { get; set; }
    }
}
