/*
 * Builds remote-printer packages for comanda sales, cancellations and closings and hands them to a
 * printing directory as XML files. ConverterProduto turns sale items into Prod entries, either
 * straight from the item's own fields or through a FindProd lookup by barcode. Venda, Cancelamento
 * and Fechamento each fill a PctOrigem through DefinirOrigem and a package, then pass it to
 * GravaArquivoXml with a file prefix ("PDV", "CNC" or "FHM"). GravaArquivoXml serializes the
 * package in the working directory, copies it to the configured directory, and on success appends
 * a line to a daily log through GravaLogGeraArquivoXMLImpressaoRemota. The static counter
 * idImpressoes goes into every file name.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using PDV.BL;
using System.Xml.Serialization;
using System.Runtime.CompilerServices;
using PDV.UI.Forms;
using System.Data.SqlClient;
using Draberix.Solus;
using Draberix.Srv.Imp;
using Draberix.Serialization;
using Draberix.Framework.IO;
using System.IO;
using Draberix.Framework.Core;
using PDV.UI;
using Draberix.Solus.Comanda;
using System.Data;

namespace PDV.Classes
{
    public class ImpressaoRemota
    {
        /// <summary>
        /// Shared by all calls but incremented only in Venda, so Cancelamento and Fechamento files
        /// carry the number of the last sale package.
        /// </summary>
        private static int idImpressoes = 0;

        /// <summary>
        /// Returns the items converted so far; if an exception stops the loop, the items added
        /// before it are still returned.
        /// </summary>
        public static List<Prod> ConverterProduto(List<Produto> produtos, bool vendaDireta)
        {
            List<Prod> prod = new List<Prod>();

            if (vendaDireta)
            {
                try
                {
                    foreach (Produto L in produtos)
                    {
                        // In this branch vendaDireta is always true, so the test reduces to: no
                        // comanda (codComanda < 1), or a comanda when ImprimeRemotoFecharComanda
                        // is 1. For example, codComanda 5 with the parameter at 0 is skipped.
                        if (((vendaDireta && L.codComanda < 1) || ((vendaDireta && L.codComanda > 0) && (bsPdv.Parametros.ImprimeRemotoFecharComanda == 1))) || (vendaDireta == false))
                        {
                            Prod P = new Prod();
                            P.CodBarra = L.produto.CodBarra;
                            P.CodProd = L.produto.IdProduto;
                            P.Descricao = L.produto.Descricao;
                            P.DescricaoPDV = L.produto.DescricaoPDV;
                            P.Unidade = L.produto.UndVenda;
                            P.TipoProduto = 1;
                            P.Origem = -1;
                            P.TAG = L.idPdvVendaCfItem;
                            P.Ativo = !L.Inativo;
                            P.IdMontagem = L.IdMontagem;
                            P.Flags.Montado = L.IdMontagem > 0;
                            P.Flags.Composicao = L.produto.Composicao;
                            P.CodVendedor = L.CodVendedor;
                            P.CodBarraEmbalagem = L.produto.CodBarraEmbal;
                            P.IdEmbalagem = L.IdEmbalagem;
                            P.Qtde = L.produto.QtdeVenda;
                            P.VlrTotal = L.produto.VlrBruto;
                            P.VlrVenda = L.produto.VlrPrecoVenda;
                            P.Obs = L.ObsItemVenda;
                            // The comanda code is carried only under the same parameter that let a
                            // comanda item through; otherwise it is 0.
                            P.CodComanda = (L.codComanda > 0 && bsPdv.Parametros.ImprimeRemotoFecharComanda == 1) ? L.codComanda.ToInt32() : 0;
                            prod.Add(P);
                        }
                    }
                }
                catch (Exception Ex)
                {
                    GBL.ExibirTelaMsg("Erro!", new List<string>() { "Erro na conversão dos dados de produto." });
                    if (bsPdv.Pdv.UsaTecladoReduzido)
                        bsPdv.TECBLO.MsgVerifiqueTela();
                    FNC.GravaLogAviso(Ex.Message);
                }
            }
            else
            {
                // One FindProd is reused for every item; QtdeBusca is set before each lookup so
                // the search uses that item's quantity.
                FindProd FindProd = new FindProd(bsPdv.dbLegacyComanda, bsPdv.dbu);
                try
                {
                    foreach (Produto x in produtos)
                    {
                        Prod p = new Prod();

                        FindProd.QtdeBusca = x.produto.QtdeVenda;
                        // This path takes the assembly id from x.Prod.CodMontagem, while the
                        // direct-sale path uses L.IdMontagem.
                        int idMontagem = x.Prod.CodMontagem;

                        // BuscaProduto fills p by reference from the barcode; the fields set after
                        // it replace whatever the lookup put in them. An item the lookup rejects
                        // is dropped and only logged.
                        if (FindProd.BuscaProduto(ref p, x.produto.CodBarra))
                        {
                            p.TAG = x.idPdvVendaCfItem;
                            p.Ativo = !x.Inativo;
                            p.IdMontagem = idMontagem;
                            p.Flags.Montado = idMontagem > 0;
                            p.CodVendedor = x.CodVendedor;
                            p.CodBarraEmbalagem = x.produto.CodBarraEmbal;
                            p.IdEmbalagem = x.IdEmbalagem;
                            p.Qtde = x.produto.QtdeVenda;
                            p.VlrTotal = x.produto.VlrBruto;
                            p.VlrVenda = x.produto.VlrPrecoVenda;
                            p.Obs = x.ObsItemVenda;
                            prod.Add(p);
                        }
                        else
                        {
                            FNC.GravaLogAviso(FindProd.GetMsgError());
                        }

                    }
                }
                catch
                {
                    GBL.ExibirTelaMsg("Erro!", new List<string>() { "Erro na consolidação dos dados de produtos entre os bancos de dados." });
                    if (bsPdv.Pdv.UsaTecladoReduzido)
                        bsPdv.TECBLO.MsgVerifiqueTela();
                    // The log takes FindProd's last error message, not the caught exception.
                    FNC.GravaLogAviso(FindProd.GetMsgError());
                }
            }
            return prod;
        }

        /// <summary>
        /// Returns true only after the copy to DirArqImpressao succeeds; a declined retry or any
        /// exception returns false.
        /// </summary>
        private static bool GravaArquivoXml(string Iniciais, object Pct, string titulo, string itensPct)
        {
            bool res = false;
            string FileName = null;
            try
            {
                bool Tentar = false;

                // Each pass builds a new name from the current time, so a retry writes a new file
                // rather than reusing the previous name.
                do
                {
                    //Gera o arquivo XML na pasta do PDV
                    FileName = Iniciais + DateTime.Now.ToString("ddMMyyyyHHmmss") + DateTime.Now.Millisecond.ToString() + "_" + idImpressoes.ToString();
                    // Milliseconds are not zero-padded: 7 ms and counter 3 end the name in "7_3",
                    // while 70 ms ends it in "70_3".
                    string fileLocation = Directory.GetCurrentDirectory() + "\\" + FileName + ".xml";
                    string dirBkp = bsPdv.Parametros.DirArqImpressao;
                    FNC.VerificaBarraDir(ref dirBkp);
                    Srl.Serialize(fileLocation, Pct);

                    //Move o arquivo para o BACKUP
                    if (FileHelper.CopySecurity(FileName + ".xml", dirBkp) == false)
                    {
                        if (bsPdv.Pdv.UsaTecladoReduzido)
                            bsPdv.TECBLO.MsgConfirmacao();
                        
                        // Answering yes repeats the whole loop; answering no logs the failure and
                        // moves the file into the ArquivosComandas folder under the working
                        // directory.
                        if (bsPdv.ExibirTelaPergunta(bsPdv.MSG_TITULO_PDV, "Erro ao mover arquivo de impressora remota para o diretório ( " + dirBkp.ToString() + " )" + Environment.NewLine + "Tentar novamente?", true))
                            Tentar = true;
                        else
                        {
                            FNC.GravaLogAviso("Erro ao gerar arquivo xml de impressão remota.");
                            Tentar = false;
                            string pathDirComanda = Directory.GetCurrentDirectory() + "\\" + "ArquivosComandas" + "\\";
                            FileHelper.Move(FileName + ".xml", pathDirComanda, true, true);
                        }
                    }
                    else
                    {
                        // The log line is written before the working-directory copy is deleted,
                        // leaving the file only in dirBkp.
                        GravaLogGeraArquivoXMLImpressaoRemota(FileName, titulo, itensPct);
                        FileHelper.Delete(Directory.GetCurrentDirectory() + "\\" + FileName + ".xml");
                        Tentar = false;
                        res = true;
                    }
                } while (Tentar);
            }
            catch
            {
                FNC.GravaLogAviso("Erro ao gerar arquivo xml de impressão remota.");
                if (bsPdv.Pdv.UsaTecladoReduzido)
                    bsPdv.TECBLO.MsgVerifiqueTela();
                FileHelper.Move(FileName + ".xml", "", true, true);
                return false;
            }

            return res;
        }

        /// <summary>
        /// An empty list produces no file and does not advance idImpressoes; a null list throws and
        /// ends in the error message below.
        /// </summary>
        public static void Venda(string Titulo, int Cod, string observacao, List<Prod> ListaProd, bool pesquisarImpRemota, string senha = "")
        {
            try
            {
                if (ListaProd.Count > 0)
                {
                    idImpressoes++;
                    PctOrigem Origem = new PctOrigem();
                    DefinirOrigem(ref Origem);

                    Origem.PontoVenda = "PDV";
                    Origem.Codigo = Cod;

                    // Blocks the calling thread for 1200 ms before each package is built.
                    System.Threading.Thread.Sleep(1200);
                    PctImpressao Pct = new PctImpressao();

                    FrmMenuComanda.VendedorLegacy VendedorLegacy = new FrmMenuComanda.VendedorLegacy();
                    // The seller comes from the first item only and is mapped through
                    // BuscarVendedorLegacy; the name is then read from the legacy database by that
                    // code.
                    VendedorLegacy = FrmMenuComanda.BuscarVendedorLegacy(ListaProd[0].CodVendedor);

                    Pct.CodVendedor = VendedorLegacy.CodVendedor;
                    Pct.NomeVendedor = RetNomeVendedor(Pct.CodVendedor);
                    Pct.Comanda = Cod;
                    Pct.Titulo = Titulo;
                    // The password is appended only when "senha:" does not already appear in the
                    // observation. For example, "mesa 4" with senha "12" becomes "mesa 4 senha:
                    // 12"; a null observation becomes " senha: 12", since concatenating null gives
                    // an empty string.
                    int repetidoSenha = observacao.IsNotNullOrEmpty() ? observacao.Trim().IndexOf("senha:") : -1;
                    if (repetidoSenha == -1 && senha.IsNotNullOrEmpty())
                    {
                        observacao = observacao + " senha: " + senha;
                    }
                    // A blank observation leaves Pct.Observacao at its default.
                    if (observacao != null && !observacao.Trim().Equals(""))
                    {
                        Pct.Observacao = observacao;
                    }
                    Pct.Items = ListaProd;
                    Pct.pesquisarImp_Remota = pesquisarImpRemota;
                    Pct.Origem = Origem;
                    Pct.senha = senha;
                    Pct.dtMovto = bsPdv.AberturaCx.DataMovto;
                    //Identificar o itens que estão sendo impressos
                    string itens = "";
                    // The barcodes feed only the log line, as "789- 123- " with a trailing
                    // separator.
                    foreach (Prod item in Pct.Items)
                    {
                        itens += item.CodBarra + "- ";
                    }

                    // The result is discarded, so a failed copy is not reported to Venda's caller.
                    GravaArquivoXml("PDV", Pct, Titulo + " " + Cod.ToString(), itens);
                }
            }
            catch
            {
                bsPdv.ExibirTelaMsg(bsPdv.MSG_TITULO_PDV, new List<string>() { "Erro ao gerar o pacote da impressora remota." });
                if (bsPdv.Pdv.UsaTecladoReduzido)
                    bsPdv.TECBLO.MsgVerifiqueTela();
            }
        }

        /// <summary>
        /// Returns the NOME of the last row read, or an empty string when there is no row, the
        /// table is null or the query throws.
        /// </summary>
        private static string RetNomeVendedor(int CodVend)
        {
            string Nome = "";

            try
            {
                string sql = "SELECT NOME FROM CDVENDEDORES v JOIN CDCOLABORADORES c on c.IDCDCOLABORADORES = v.IDCDCOLABORADORES WHERE CODVENDEDOR = " + CodVend.ToString();
                DataTable QR_Busca = bsPdv.dbLegacy.GetDataTable(sql);
                if (QR_Busca != null)
                {
                    foreach (DataRow DR in QR_Busca.Rows)
                    {
                        Nome = DR["NOME"].AsString();
                    }
                }
            }
            catch 
            {
            }

            return Nome;
        }

        /// <summary>
        /// Unlike Venda, this sends a package even for an empty item list and always sets
        /// pesquisarImp_Remota to true.
        /// </summary>
        public static void Cancelamento(int Cod, int CodVendedor, string NomeVendedor, List<Prod> ListaProd, bool vendaDireta)
        {
            try
            {
                PctOrigem Origem = new PctOrigem();
                DefinirOrigem(ref Origem);

                Origem.PontoVenda = "PDV";
                Origem.Codigo = Cod;

                PctCancelamento Pct = new PctCancelamento();
                Pct.Comanda = Cod;
                Pct.CodVendedor = CodVendedor;
                Pct.NomeVendedor = NomeVendedor;
                Pct.Items = ListaProd;
                Pct.DhAtual = DateTime.Now;
                Pct.pesquisarImp_Remota = true;
                Pct.Origem = Origem;
                // With an empty title, the log title becomes " " plus the code, for example " 12".
                Pct.Titulo = vendaDireta ? "Cupom" : "";
                //Identificar o itens que estão sendo impressos
                string itens = "";
                foreach (Prod item in Pct.Items)
                {
                    itens += item.CodBarra + "- ";
                }
                GravaArquivoXml("CNC", Pct, Pct.Titulo + " " + Cod.ToString(), itens);
            }
            catch
            {
                bsPdv.ExibirTelaMsg(bsPdv.MSG_TITULO_PDV, new List<string>() { "Erro ao gerar o pacote da impressora remota." });
                if (bsPdv.Pdv.UsaTecladoReduzido)
                    bsPdv.TECBLO.MsgVerifiqueTela();
            }
        }

        /// <summary>
        /// Not wrapped in a try block, so exceptions from the enum conversion or from building the
        /// package reach the caller.
        /// </summary>
        public static bool Fechamento(int codigoComanda, string nomeVendedor, int NrPessoas, bool Auxiliar, mdImpRemota ImpRemota,
                                       decimal VlrDesconto, decimal PercDesconto, FrmMenuComanda.TipoImpressao TipoImpressaoComanda)
        {
            PctOrigem Origem = new PctOrigem();
            DefinirOrigem(ref Origem);

            Origem.PontoVenda = "PDV";
            Origem.Codigo = codigoComanda;

            PctFechamento Pct = new PctFechamento();
            Pct.NrMesa = codigoComanda;
            Pct.NrPessoas = NrPessoas;
            Pct.NmVendedor = nomeVendedor;
            Pct.Aux = Auxiliar;
            Pct.ImpRemota = ImpRemota;
            Pct.VlrDesconto = VlrDesconto;
            Pct.PercDesconto = PercDesconto;
            Pct.Origem = Origem;
            Pct.ComandaUnificada = true;
            Pct.SomenteAuxiliar = FrmMenuComanda.somenteAuxiliar;

            string impressao = TipoImpressaoComanda.AsString();
            // Converts by name, so each TipoImpressao member needs an enmTipoImpressao member with
            // the same name; otherwise Enum.Parse throws ArgumentException.
            Pct.TipoImpressao = (enmTipoImpressao)Enum.Parse(typeof(enmTipoImpressao), impressao);

            // "FECHAMENTO" is passed as the item text so that the log writer picks the closing
            // format.
            return GravaArquivoXml("FHM", Pct, "codComanda :" + codigoComanda.ToString(), "FECHAMENTO");

        }

        /// <summary>
        /// Callers set PontoVenda and Codigo again after this call, so only the identifier, origin
        /// id and description come from here.
        /// </summary>
        public static void DefinirOrigem(ref PctOrigem Origem)
        {
            int IdOrigem = bsPdv.Pdv.IdOrigem;

            Origem.IdentificadorPV = ConvertType.ToInt32(bsPdv.Pdv.CodPdv);
            Origem.IdCdOrigem = IdOrigem;
            Origem.Descricao = bsPdv.Pdv.Descricao;
            Origem.PontoVenda = "PDV";
        }

        public static void GravaLogGeraArquivoXMLImpressaoRemota(string FileName, string titulo, string itens)
        {
            string path = Directory.GetCurrentDirectory() + @"\ARQUIVOS_LOG_IMP_REMOTA";
            // Writes one log file per cash movement date; the '/' in the short date is replaced by
            // '_' so it can appear in a file name.
            string arq = path + @"\LOG_IMP_REMOTA_" + bsPdv.AberturaCx.DataMovto.ToShortDateString().Replace('/', '_') + ".xml";

            if (!Directory.Exists(path))
            {
                Directory.CreateDirectory(path);
            }
            // Only Fechamento passes "FECHAMENTO", so this branch selects the closing format; any
            // other text gets the product-list format.
            if(itens.Contains("FECHAMENTO"))
            {
                FileHelper.TryWrite(arq, "\n Arquivo de impressão remota: "+'\u0027'+	" " + FileName + "\u0027" + "- " + itens + "-" + titulo	+ " gerado com sucesso.", true);
            }
            else
            {
            FileHelper.TryWrite(arq, "\n Arquivo de impressão remota: " + '\u0027' + " " + FileName + ", "+ titulo +"', "+ "PRODUTO(S) " + itens + "; gerado com sucesso.", true);
            }
        }
    }
}
