/*
 * Holds one XML document per instance. SetTemplate must be called first to parse the template and
 * add a UTF-8 declaration. ChangeTagAttribute then edits that same document in place, and SaveXml
 * writes it, indented, to a new file.
 */
using System.Text;
using System.IO;
using System.Xml;

namespace Draberix.TicketGate.Core.Helper
{
    public class XmlHelper : IXmlHelper
    {
        private readonly XmlDocument _docXmlEvent = new XmlDocument { XmlResolver = null };


        public void SetTemplate(string template)
        {
            var xmldecl = _docXmlEvent.CreateXmlDeclaration("1.0", "utf-8", "yes");
            _docXmlEvent.Load(new StringReader(template));
            _docXmlEvent.InsertBefore(xmldecl, _docXmlEvent.DocumentElement);
        }

        public bool SaveXml(string pathFile, string fileName)
        {
            try
            {
                // Plain concatenation, so pathFile needs its trailing separator: ("out/", "event")
                // gives out/event.xml.
                var path = pathFile + fileName + ".xml";
                // An existing file is never overwritten, and this case and any I/O error both
                // return false.
                if (File.Exists(path))
                {
                    return false;
                }
                // Create the file.
                using (var sw = File.CreateText(path))
                {
                    sw.WriteLine(ConvertToIndentedString(_docXmlEvent));
                }
            }
            catch
            {
                return false;
            }

            return true;
        }

        public void ChangeTagAttribute(string tag, string attribute, string value)
        {
            // Tag is an XPath evaluated from the document root, and with no match nothing changes.
            var xmlNodeList = _docXmlEvent?.SelectSingleNode(tag);


            if (xmlNodeList?.Attributes != null)
            {
                if (xmlNodeList.Attributes.GetNamedItem(attribute) != null)
                {
                    xmlNodeList.Attributes[attribute].Value = value;
                }
                else
                {
                    // A missing attribute is created and attached to the matched element.
                    var attr = _docXmlEvent.CreateAttribute(attribute);

                    attr.Value = value;
                    (xmlNodeList as XmlElement)?.SetAttributeNode(attr);
                }
            }
        }
        private string ConvertToIndentedString(XmlDocument docXmlEvent)
        {
            // Reporting UTF-8 makes the writer emit encoding="utf-8" in the declaration instead of
            // StringWriter's default UTF-16.
            var sb = new Utf8StringWriter();
            var tx = new XmlTextWriter(sb) { Formatting = Formatting.Indented };
            docXmlEvent.Save(tx);
            return sb.ToString();
        }

        private class Utf8StringWriter : StringWriter
        {
            public override Encoding Encoding => Encoding.UTF8;
        }
    }
}
