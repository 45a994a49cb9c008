/*
 * Drives CliSiTef through its call order: configure, check the pinpad, start a function with
 * amount and document number, run the transaction through the menu and screen callbacks, then
 * query and confirm pending transactions. One test follows an approved credit sale until it is
 * confirmed; the other cancels from inside the menu callback.
 */
using System;
using System.Collections.Generic;
using Draberix.Automacao.TEF;
using Draberix.Automacao.TEF.Classes;
using Draberix.Automacao.TEF.Enumerados;
using Draberix.Automacao.TEF.SoftwareExpress;
using Xunit;

namespace Enterprise.Tests.FiscalAndTef
{
    public class CliSiTefTests
    {
        [Fact]
        public void VendaCreditoAprovadaFicaPendenteAteConfirmar()
        {
            var tef = new CliSiTef();
            var telas = new List<string>();
            // Client and operator messages land in one list, so the approval text can be asserted
            // whichever channel shows it.
            tef.InformaOperadorCliente = telas.Add;
            tef.InformaOperador = telas.Add;
            tef.MontaMenuPadrao = (titulo, opcoes) => 1; // 1:Credito
            Assert.Equal(1, tef.ConfiguraTef("127.0.0.1", "00000000", "SP000042", new ConfiguracaoTEF { Porta = PortaPinPad.COM1, MensagemPinpad = "DRABERIX" }).Retorno.Codigo);
            Assert.Equal(1, tef.VerificaPresencaPinPad().Retorno.Codigo);

            DateTime agora = DateTime.Now;
            // The same agora and 4242 are passed again below to the pending query and to
            // FinalizaTransacaoTef to reach this transaction.
            Assert.Equal(1, tef.IniciaFuncaoTef(0, 25.90m, 4242, agora, "OPERADOR", "[10;31;42]").Retorno.Codigo);
            TransacaoTEF transacao = null;
            Assert.Equal(1, tef.IniciaTransacaoSiTef(0, ref transacao).Retorno.Codigo);
            Assert.Equal("Credito", transacao.TipoPagamento);
            Assert.Equal("VISA", transacao.Administradora);
            // The receipt text shows the amount with a comma decimal separator, so 25.90m appears
            // as "25,90".
            Assert.Contains("25,90", transacao.TextoViaCliente);
            Assert.Contains("Transacao aprovada", telas);

            int pendentes;
            Assert.Equal(1, tef.RetornaTransacoesPendentes(agora, 4242, out pendentes).Retorno.Codigo);
            Assert.Equal(1, pendentes);
            Assert.Equal(1, tef.FinalizaTransacaoTef(1, 4242, agora).Retorno.Codigo);
            tef.RetornaTransacoesPendentes(agora, 4242, out pendentes);
            Assert.Equal(0, pendentes);
        }

        [Fact]
        public void MenuCanceladoNaoDeixaTransacao()
        {
            ITEF tef = new CliSiTef();
            var cli = (CliSiTef)tef;
            // The callback cancels before answering, so the option it returns never yields a
            // transaction: the call gives a null transaction, error code 25 and no pending entry.
            cli.MontaMenuPadrao = (titulo, opcoes) => { cli.CancelaTransacao(); return 1; };
            tef.ConfiguraTef("127.0.0.1", "00000000", "SP000043", null);
            DateTime agora = DateTime.Now;
            tef.IniciaFuncaoTef(0, 10m, 4343, agora, "OPERADOR", "");
            TransacaoTEF transacao = null;
            RetornoTEF retorno = tef.IniciaTransacaoSiTef(0, ref transacao);
            Assert.Null(transacao);
            Assert.Equal(25, retorno.Erros[0].Codigo);
            int pendentes;
            tef.RetornaTransacoesPendentes(agora, 4343, out pendentes);
            Assert.Equal(0, pendentes);
        }
    }
}
