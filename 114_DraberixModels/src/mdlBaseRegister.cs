#region Importações

using System.Collections.Generic;
using Draberix.Controls;

#endregion

namespace Draberix.Models
{
    /// <summary>
    /// Edit form opened by the generic register screen (Draberix.Forms.BaseCadastro): the screen finds
    /// its layout in CFG_BASECADASTRO by the form's class name and adds ListaBotoes to its own button panel.
    /// </summary>
    public class mdlBaseRegister : mdlBaseEdit
    {
        private List<BaseRegisterButton> _ListaBotoes = new List<BaseRegisterButton>();

        public List<BaseRegisterButton> ListaBotoes
        {
            get { return _ListaBotoes; }
            set { _ListaBotoes = value; }
        }
    }
}
