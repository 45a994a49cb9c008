namespace Draberix.Controls.AccessControl
{
    /// <summary>
    /// The gate's access-control server the Checker's main form holds and hands to the client register; the
    /// register keeps it for the session and calls nothing on it.
    /// </summary>
    public class talsatorAccess_Server
    {
    }
}
