/*
 * Contract for loading an XML template, editing attributes of one element, and saving the result
 * to disk.
 */
namespace Draberix.TicketGate.Core.Helper
{
    public interface IXmlHelper
    {
        void SetTemplate(string template);
        bool SaveXml(string pathFile, string fileName);
        void ChangeTagAttribute(string tag, string attribute, string value);
    }
}
