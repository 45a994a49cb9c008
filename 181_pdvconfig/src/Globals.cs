/*
 * Holds shared static state for the configuration tool: the exception handler that the windows and
 * panels call, and the configuration object written to pdvconfig.xml. DefinirTratamentoExcecao
 * must run before Handle, because WinHandler starts as null.
 */
using Draberix.Framework.Core.Reflection;
using Draberix.Framework.Data;
using Draberix.Framework.Handling;
using Draberix.Framework.IO;
using Draberix.Framework.Windows.Handling;
using PDV.BL;
using System;
using System.IO;

namespace pdvconfig
{
    public static class Globals
    {
        public static AssemblyData AssData { get; set; }
        public static WindowExceptionHandler WinHandler { get; set; } = null;

        public static ArquivoConfigPdv arquivo;
        public static ExceptionHandler Handler { get; set; }

        public static void DefinirTratamentoExcecao()
        {
            HandlerOutput output = null;
            output = new HandlerOutput
            {
                WriteInTextFile = true
            };

            // Handler and WinHandler end up as the same object, which writes exceptions to a text
            // file under the "Base" policy.
            WinHandler = new WindowExceptionHandler();
            WinHandler.AddDraberixHandlerPolicies(output, null);
            WinHandler.Settings.POLICY = "Base";

            Handler = WinHandler;
        }

        public static void Handle(Exception exception)
        {
            Globals.WinHandler.Handle(exception);
        }

        public static bool SalvaArquivo()
        {
            bool retorno = false;
            try
            {
                // Saves whatever Globals.arquivo holds, so CarregarParamentros must fill it first;
                // on an exception the error is handled and false is returned.
                string caminhoXML = Directory.GetCurrentDirectory() + @"\pdvconfig.xml";
                retorno = XmlFileHelper.Serialize(caminhoXML, arquivo);
            }
            catch (Exception ex)
            {
                Handle(ex);
            }
            return retorno;
        }
    }
}
