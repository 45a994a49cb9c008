/*
 * Chooses where ExceptionLogger sends each entry; every flag defaults to false.
 */
namespace Draberix.Framework.Handling
{
    public class HandlerOutput
    {
        public bool WriteInXmlFile{ get; set; }

        public bool WriteInTextFile { get; set; }

        public bool WriteInWindows { get; set; }

        public bool WriteInDatabase { get; set; }

        public HandlerOutput()
        {

        }
    }
}
