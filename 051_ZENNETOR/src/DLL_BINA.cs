
using System;

namespace ZENNETOR
{
    /// <summary>
    /// Contract for a caller-ID driver; call notification goes through the Detect delegate property
    /// rather than a C# event, so assigning it replaces any earlier handler.
    /// </summary>
    public abstract class DLL_BINA
    {
        /// <summary>
        /// Executa a Bina
        /// </summary>
        public abstract bool Run();

        /// <summary>
        /// Desativa a Função de Bina
        /// </summary>
        public abstract bool Deactive();


        /// <summary>
        /// Ativa a Função de Bina
        /// </summary>
        public abstract bool Active();

        /// <summary>
        /// Para a Bina
        /// </summary>
        public abstract bool Stop();


        /// <summary>
        /// Exibe as configurações do Bina
        /// </summary>
        public abstract bool ShowConfig();

        /// <summary>
        /// Evento que contem as informações do chamador que esta ligando
        /// </summary>
        public virtual DetectCallHandler Detect
        { get; set; }

        /// <summary>
        /// Informa se o sistema está em uma ligação
        /// </summary>
        public virtual bool Ocupado
        { get; set; }

        /// <summary>
        /// Holds the last error text for callers to read after a false return; it starts empty.
        /// </summary>
        public string MsgErro = "";

        /// <summary>
        /// Carries the caller data handed to Detect; each field defaults to empty so a handler
        /// never meets a null when the constructor is bypassed.
        /// </summary>
        public class DLL_BINAEventArgs : EventArgs
        {
            public string ddd = "";
            public string phone = "";
            public string formatedPhone = "";
            public string lineNumber = "";

            public DLL_BINAEventArgs(string oDDD, string oPhone, string oFormatedPhone, string oLineNumber)
            {
                this.ddd = oDDD;
                this.phone = oPhone;
                this.formatedPhone = oFormatedPhone;
                this.lineNumber = oLineNumber;
            }
        }

        /// <summary>
        /// Signature required for any handler assigned to Detect.
        /// </summary>
        public delegate void DetectCallHandler(object sender, DLL_BINAEventArgs e);
        
    }

}
