using System;

namespace Draberix.OrderCheck.Core.Exceptions
{
    /// <summary>Raised when the local data store cannot save or remove a document.</summary>
    public class DataRepositoryException : Exception
    {
        public DataRepositoryException() : base("The local data repository could not complete the operation.")
        {
        }
    }
}
