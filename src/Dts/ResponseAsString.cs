/*
 * Maps an XML <string> element in the tempuri namespace, placing its text content into Value.
 */
using System.Xml.Serialization;

namespace TorteLin.External.Services.Dts
{
    [XmlRoot(ElementName = "string", Namespace = "http://tempuri.org/")]
    public class ResponseAsString
    {
        [XmlText]
        public string Value { get; set; }
    }
}
