namespace TorteLin.External.Services.SignDoc.ToSign
{
    using System.Collections.Generic;

    /// <summary>
    /// One template returned by GetAllTemplatesByToken, with its predefined signature positions and
    /// the service's APIResponse entries.
    /// </summary>
    public class TemplateModel
    {
        public int Id { get; set; }

        public string Name { get; set; }

        public string CompanyName { get; set; }

        public List<SignaturePositionsModel> SignaturePositions { get; set; }

        public List<EApiResponses> APIResponse { get; set; }
    }
}
