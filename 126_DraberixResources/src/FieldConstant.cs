/*
 * Pairs a caption with a Windows Forms key, both set by the constructor and kept in public mutable
 * fields.
 */
using System;

namespace Draberix.Resources
{
    /// <summary>
    /// Constante e sua atribuição
    /// </summary>
    public class FieldConstant
    {
        public String Text = "";
        public System.Windows.Forms.Keys Key = System.Windows.Forms.Keys.None;


        public FieldConstant(String aText, System.Windows.Forms.Keys aKey)
        {
            this.Text = aText;
            this.Key = aKey;
        }
    }
}
