/*
 * Sends raw character commands to a Sweda device: each action builds a short control string, sends
 * it with ImpressaoDireta.EnviaStringImpressora, converts the result to Int16 and lets the
 * inherited TrataRetorno turn that code into the returned RetornoDual. The constructor sets a
 * SWCFG configuration and the brand field.
 */
using System;
using Draberix.Automacao.Dual.Structs;

namespace Draberix.Automacao.Dual.Sweda
{
    public class SW300 : DUAL, IDUAL
    {
        public ICFGDUAL Configuracao { get; set; }

        public SW300()
        {
            Configuracao = new SWCFG();
            marca = "Sweda";
        }

        public override RetornoDual AcionaGaveta()
        {
            var retorno = new RetornoDual();
            int ret = 0;
            try
            {
                string comando = "";

                // The first send uses 0 as its third character; the second send below is identical
                // except that its third character is 1, so one call sends both variants.
                comando = Convert.ToChar(0x1B).ToString() +
                    Convert.ToChar(0x70).ToString() + Convert.ToChar(0x00).ToString() + Convert.ToChar(25).ToString() + Convert.ToChar(250).ToString();

                ret = ImpressaoDireta.EnviaStringImpressora(comando).ToInt16();
                TrataRetorno(ret, out retorno);

                comando = Convert.ToChar(0x1B).ToString() +
                    Convert.ToChar(0x70).ToString() + Convert.ToChar(0x01).ToString() + Convert.ToChar(25).ToString() + Convert.ToChar(250).ToString();

                ret = ImpressaoDireta.EnviaStringImpressora(comando).ToInt16();                
                // TrataRetorno replaces retorno through out, so the second result is used only
                // when the first produced no errors; otherwise the caller sees the first failure.
                if (retorno.Erros.Count == 0)
                    TrataRetorno(ret, out retorno);
            }
            catch (Exception ex)
            {
                // Any exception while building or sending sets message 0 as the result and adds
                // message 2, carrying the exception, to the error list.
                retorno.Retorno = RetornoDual.RetornaMensagem(0);
                retorno.Erros.Add(RetornoDual.RetornaMensagem(2, ex));                
            }
            return retorno;
        }

        public override RetornoDual AcionaGuilhotina()
        {
            var retorno = new RetornoDual();
            int ret = 0;
            try
            {
                string comando = Convert.ToChar(29).ToString() + Convert.ToChar(86).ToString() + Convert.ToChar(0).ToString();
                ret = ImpressaoDireta.EnviaStringImpressora(comando).ToInt16();
                TrataRetorno(ret, out retorno);
            }
            catch (Exception ex)
            {
                retorno.Retorno = RetornoDual.RetornaMensagem(0);
                retorno.Erros.Add(RetornoDual.RetornaMensagem(2, ex));                
            }
            return retorno;
        }

        /// <summary>
        /// This method has no try/catch, so an exception from the send reaches the caller instead
        /// of being recorded in the RetornoDual.
        /// </summary>
        public override RetornoDual SinalSonoro()
        {
            var retorno = new RetornoDual();
            int ret = 0;
            var comando = Convert.ToChar(30).ToString();
            ret = ImpressaoDireta.EnviaStringImpressora(comando).ToInt16();
            TrataRetorno(ret, out retorno);
            return retorno;
        }
    }
}
