/*
 * Shape of the UseBenefits reply. Through inheritance, each returned item repeats every request
 * item field and adds MemberId.
 */
using System.Collections.Generic;

namespace TorteLin.External.Services.Dts
{
    public class UseBenefitsResult
    {
        public Result Result { get; set; }
        public Customer Customer { get; set; }
        public string DtsConfirmationNumber { get; set; }
        public string ConfirmationOrganizationId { get; set; }
        public List<UseBenefitsItemResult> Items { get; set; }
    }

    public class UseBenefitsItemResult : UseBenefitsItemRequest
    {
        public string MemberId { get; set; }
    }
}
