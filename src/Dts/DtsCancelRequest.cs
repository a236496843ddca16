/*
 * JSON body that HttpDtsCancel posts to cancel by confirmation, pairing terminal identifiers with
 * the confirmation number and organization id.
 */
namespace TorteLin.External.Services.Dts
{
    public class DtsCancelRequest
    {
        public CancelRequest Request { get; set; }

        public string DtsConfirmationNumber { get; set; }

        public string ConfirmationOrganizationId { get; set; }
    }

    public class CancelRequest
    {
        public string ForeignTerminal { get; set; }
        public string TerminalNumber { get; set; }
    }
}
