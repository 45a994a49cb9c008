using System;
using System.Linq;
using DRABERIX.NFe40.Classes;
using Xunit;

namespace Enterprise.Tests.NFe
{
    /// <summary>NF-e 4.00 (116) jobs through EnviaNFe, against the state services stand-in and the SQL Server stand-in.</summary>
    [Collection("NFe")]
    public class NFe40Tests
    {
        readonly NFeAmbiente amb;
        public NFe40Tests(NFeAmbiente amb) { this.amb = amb; }

        [Fact]
        public void StatusServicoAsksTheStateAndStoresTheAnswer()
        {
            var envia = new EnviaNFe();
            bool servicoOK, bancoLocalizado;
            string msg;
            bool gravou = envia.StatusServico(NFeAmbiente.Autenticacao, out servicoOK, out bancoLocalizado, out msg);

            Assert.True(bancoLocalizado, msg);
            Assert.True(servicoOK, msg);
            Assert.True(gravou, msg);
            Assert.Contains("nfeStatusServicoNF:consStatServ", amb.Sefaz.Recebidos.ToArray());
            var ret = amb.ConexaoNFe().GetDataSet("SELECT CODMOTIVO, MOTIVO FROM RETORNO_TRANSACAO WHERE CODMOTIVO = 107");
            Assert.Equal(1, ret.Tables[0].Rows.Count);
        }
    }
}
