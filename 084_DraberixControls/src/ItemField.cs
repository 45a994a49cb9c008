/*
 * Pairs a Windows Forms control with a message string and a Bloq flag; the constructor sets all
 * three, and each stays writable through its property.
 */
namespace Draberix.Controls{

    
    public class ItemField{
        /// <summary>
        /// No argument is checked, so a null control or message is stored as given.
        /// </summary>
        public ItemField( System.Windows.Forms.Control aSelControl, string aMessage, bool aBloq){
            SelControl = aSelControl;
            Message = aMessage;
            Bloq = aBloq;
        }
        // control
        private System.Windows.Forms.Control _selControl;
        public System.Windows.Forms.Control SelControl { get{return _selControl;} set{_selControl=value;} }

        // msg
        private string _message;
        public string Message { get{return _message;} set{_message=value; } }

        // bloq
        private bool _bloq;
        public bool Bloq { get{return _bloq;} set{_bloq=value; } }

    }
   
}
