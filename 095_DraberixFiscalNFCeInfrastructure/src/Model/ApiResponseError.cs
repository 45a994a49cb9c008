/*
 * Holds an error reply as a title plus arrays of messages per key.
 */
using System.Collections.Generic;

namespace Draberix.Fiscal.NFCe.Infrastructure.Model
{
    public class ApiResponseError
    {
        public string title { get; set; }
        public Dictionary<string, string[]> errors { get; set; }
    }
}
