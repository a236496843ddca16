/*
 * Shape that HttpDtsCancel deserializes the Cancel reply into, reusing the Result and Customer
 * types from the balance result.
 */
namespace TorteLin.External.Services.Dts
{
    public class DtsCancelResult
    {
        public Result Result { get; set; }
        public Customer Customer { get; set; }
        public string DtsConfirmationNumber { get; set; }
        public string ConfirmationOrganizationId { get; set; }
    }
}
