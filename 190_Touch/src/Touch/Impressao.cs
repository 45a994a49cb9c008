using System;
using System.Collections.Generic;

using IT_OBJNF;
using LayoutImpressao;
using Draberix.Serialization;
using Draberix.Functions;
using System.IO;
using System.Data;
using Draberix.Solus.MapaMesa;
using Draberix.Log_Events;
using Draberix.Params;
using Draberix.Srv.Imp;

namespace Touch
{
    public class Impressao
    {
        IT_OBJNF.IT_OBJNF itObjNf;

        public Impressao()
        {
        }
        /// <summary>
        /// Envia pacote de impressão remoto após gerá-lo
        /// </summary>
        /// <param name="pctImpressao">Objeto com informações de impressão remota</param>
        /// <returns></returns>
        public bool imprimeRemota(PctImpressao pctImpressao)
        {
            // Built up front so both failure paths log the same text, including the shared folder
            // path.
            string Msg = "Arquivo de impressão não pode ser gerado ou transferido para a pasta compartilhada: " + Global.dB.par.Geral.PathImpRemota;
            LogEvents log = new LogEvents();
            try
            {
                bool resultado;
                // Uses a 24-hour clock followed by a unique identifier of digits only (the CMT
                // server keys a file by its name when the name holds "fec"). For example, 14:05:09
                // on the 3rd gives "IMP_03140509_<identifier>_PRILANO.xml".
                String arquivo = "IMP_" + DateTime.Now.ToString("ddHHmmss") + "_" + BitConverter.ToUInt64(Guid.NewGuid().ToByteArray(), 0) + "_PRILANO.xml";

                // The file is serialized in the current directory first and only then moved, so
                // the shared folder receives it after serialization has finished.
                String arqTemp = Directory.GetCurrentDirectory() + @"\" + arquivo;

                //serializa o objeto
                Srl.Serialize(arqTemp, pctImpressao, SerializeFormats.Xml);

                //Move o arquivo para a impressora remota
                resultado = Files.MoveSecurityWithoutAccessRule(arqTemp, Global.dB.par.Geral.PathImpRemota, true);

                //Se ouver erro na infra do servidor de impressao assegura que nao ficara arquivo no ts
                //e volta a ter a opcao de impressao local
                if (!resultado)
                {
                    if (File.Exists(arqTemp)) File.Delete(arqTemp);
                    log.Save(Msg);
                }
                return resultado;
            }
            catch (Exception e)
            {
                // Exceptions are logged and reported as false rather than rethrown; callers only
                // see the bool.
                log.Save(Msg, e);
                return false;
            }
        }
        /// <summary>
        /// Imprime Local
        /// </summary>
        /// <param name="pctImpressao">pctImpressao</param>
        /// <returns></returns>
        public bool imprimeLocal(PctImpressao pctImpressao)
        {
            try
            {
                // Must run before GeraImpressao is built, because it sets itObjNf. If the printer
                // cannot be loaded or its port opened, nothing is printed.
                if (!criaObjetoImpressao()) return false;

                List<String> Cabecalho = new List<string>();
                Cabecalho.Add(Global.dB.par.PdvGeral.CabecalhoNaoFiscal);
                // A blank line follows the header text.
                Cabecalho.Add("");

                List<String> Rodape = new List<string>();
                Rodape.Add(Global.dB.par.PdvGeral.RodapeNaoFiscal);
                // A blank line follows the footer text.
                Rodape.Add("");

                LayoutImpressao.LayoutImpressao Layout = new LayoutImpressao.LayoutImpressao();

                Layout.TituloCabecalho = Global.tituloMesaComanda;
                Layout.TituloVendedor = "Garcon: ";
                Layout.Cabecalho = Cabecalho;
                Layout.Rodape = Rodape;
                Layout.NumAvanco = 10;
                Layout.ImprimeIndividual = Global.dB.par.Touch.ImprimeIndividual;
                Layout.Pacote = pctImpressao;
                Layout.ImprimeSinalSonoro = false;

                LayoutImpressao.GeraImpressao Gera = new GeraImpressao(Global.dB.Dados, itObjNf.IT_NF, false);
                bool resultado = Gera.Impressao(Layout, false);

                return resultado;
            }
            catch
            {
                // Any failure while laying out or printing is reported as false, with nothing
                // logged.
                return false;
            }
            

       }
        /// <summary>
        /// Imprime fechamento local
        /// </summary>
        /// <param name="pctFechamento">Pacote de fechamento</param>
        /// <returns></returns>
        public bool fechamentoLocal(PctFechamento pctFechamento)
        {
            try
            {
                // Same precondition as local printing: itObjNf must be created and the port opened
                // first.
                if (!criaObjetoImpressao()) return false;

                LayoutFechamento layout = new LayoutFechamento();

                layout.TituloCabecalho = Global.tituloMesaComanda;
                layout.NumAvanco = 10;
                layout.CabecalhoNF = Global.dB.par.PdvGeral.CabecalhoNaoFiscal;
                layout.RodapeNF = Global.dB.par.PdvGeral.RodapeNaoFiscal;
                layout.Observacao = Global.dB.par.PdvGeral.MsgPromoEmissaoLista;
                layout.ExibeLugares = Global.dB.par.PdvGeral.ComandaImprimirPorLugarMesa;
                layout.Pacote = pctFechamento;
                layout.TipoImpressao = pctFechamento.TipoImpressao;
                layout.ImprimeSinalSonoro = false;

                LayoutImpressao.GeraImpressao gera = new GeraImpressao(Global.dB.Dados, itObjNf.IT_NF, false);

                List<string> chaves = new List<String>();

                bool resultado = gera.Fechamento(layout, Global.paramCouvertConsumacao, out chaves, Global.calculaTxVlrLiquido, true);
                return resultado;
            }
            catch
            {
                return false;
            }
        }
        /// <summary>
        /// Enviar pacote de fechamento remoto para o Servidor de impressão
        /// </summary>
        /// <param name="pctFechamento">Pacote de fechamento</param>
        /// <returns></returns>
        public bool fechamentoRemoto(PctFechamento pctFechamento, String portaImpressao, String interpretador)
        {
            try
            {
                DataSet d = new DataSet();

                // Only an empty string falls back to the configured Touch port. A null
                // portaImpressao is copied as null.
                if (portaImpressao == "")
                    pctFechamento.ImpRemota.Porta = Global.dB.par.Touch.PortaImpressao;
                else
                    pctFechamento.ImpRemota.Porta = portaImpressao;
                
                pctFechamento.ImpRemota.Interpretador = interpretador;

                //Nomeia o arquivo
                String arquivo = "FHM_" + DateTime.Now.ToString("ddHHmmss") + "_" + Guid.NewGuid().ToString("N") + "_PRILANO.xml";

                //Grava arquivo de objeto serializado no diretorio corrente e depois move para o compartilhamento da rede
                d.WriteXml("XML", XmlWriteMode.WriteSchema);
                
                //serializa o objeto
                Srl.Serialize(Directory.GetCurrentDirectory() + @"\" + arquivo, pctFechamento, SerializeFormats.Xml);

                bool resultado = Files.Move(Directory.GetCurrentDirectory() + @"\" + arquivo, Global.dB.par.Geral.PathImpRemota);
                return resultado;
            }
            catch
            {
                // Errors from serializing or moving are reported as false, with nothing logged.
                return false;
            }
        }
        /// <summary>
        /// Verifica se a impressora local está configurada e tenta abrir a porta de impressao
        /// </summary>
        /// <returns></returns>
        private bool criaObjetoImpressao()
        {
            // A new object replaces the field on every call, so each print loads the printer and
            // opens the port again.
            itObjNf = new IT_OBJNF.IT_OBJNF();

            try
            {
                // The printer is loaded before its port is opened. A failure in either step
                // returns false.
                itObjNf.CarregarImpressoraNF(Global.dB.par.Touch.IT_NF);
                itObjNf.IT_NF.AbrirPorta(Global.dB.par.Touch.PortaImpressao);

                return true;
            }
            catch
            {
                return false;
            }
        }
    }
}
