/*
 * Sends two raw control strings to the printer through ImpressaoDireta and folds their status
 * codes into one RetornoDual. The constructor sets the shared brand and attaches an HprtCFG first.
 */
using System;

namespace Draberix.Automacao.Dual.Hprt
{
    public class HprtDual : DUAL, IDUAL
    {
        public Structs.ICFGDUAL Configuracao { get; set; }

        public HprtDual()
        {
            // marca is reached through the type name, so it is static, and each new HprtDual
            // overwrites it for every DUAL user.
            DUAL.marca = "Hprt";
            Configuracao = new HprtCFG();
        }

        public override RetornoDual AcionaGaveta()
        {
            RetornoDual retorno = new RetornoDual();
            int reta_final;
            reta_final = 0;
            try
            {
                string CodigoGaveta = "";
                CodigoGaveta = (Convert.ToChar(27).ToString()) + (Convert.ToChar(112).ToString()) + (Convert.ToChar(0).ToString()) + (Convert.ToChar(25).ToString()) + (Convert.ToChar(250).ToString());
                reta_final = ImpressaoDireta.EnviaStringImpressora(CodigoGaveta).ToInt16();
                TrataRetorno(reta_final, out retorno);

                // This string differs from the first only in its third character (1 instead of 0),
                // and it is sent even when the first send reported errors.
                CodigoGaveta = (Convert.ToChar(27).ToString()) + (Convert.ToChar(112).ToString()) + (Convert.ToChar(1).ToString()) + (Convert.ToChar(25).ToString()) + (Convert.ToChar(250).ToString());
                reta_final = ImpressaoDireta.EnviaStringImpressora(CodigoGaveta).ToInt16();
                // TrataRetorno replaces retorno through its out parameter, so it runs again only
                // when the first result has no errors; a first failure is kept.
                if (retorno.Erros.Count == 0)
                    TrataRetorno(reta_final, out retorno);
            }
            catch (Exception ex)
            {
                // An exception from either send lands here, and its error is added to whichever
                // retorno exists at that point.
                retorno.Retorno = RetornoDual.RetornaMensagem(0);
                retorno.Erros.Add(RetornoDual.RetornaMensagem(2, ex));
            }
            return retorno;
        }

    }
}
