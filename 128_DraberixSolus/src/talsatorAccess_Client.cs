using System.Collections;
using System.ComponentModel;

namespace Draberix.Controls.AccessControl
{
    /// <summary>Access-control component a screen carries: its title and the list of its controls under access control.</summary>
    public class talsatorAccess_Client : Component
    {
        public talsatorAccess_Client(IContainer container)
        {
            container.Add(this);
        }

        public string FormTitle { get; set; }

        public ArrayList ObjectList { get; set; }
    }
}
