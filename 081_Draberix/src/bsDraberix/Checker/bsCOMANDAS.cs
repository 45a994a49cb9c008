/*
 * Business layer for comandas. It lists a comanda's items, blocks or unblocks a comanda and
 * records history, and transfers items from one comanda to another. It also opens and saves a
 * comanda through dtCOMANDAS. The constructor wires dtCOMANDAS, dtCLIENTES, a ComandaBO on the
 * given connection and parameters, and a history writer. Open loads into dtCOMANDAS and exposes
 * its Tab through ObjMdComandas. Save pushes ObjMdComandas back into dtCOMANDAS first, so edits
 * must go through that property.
 */
using System;
using System.Collections.Generic;
using System.Data;

using Draberix.Checker.Historico;
using Draberix.Database;
using Draberix.Solus.Comanda;
using Draberix.Solus.Comanda.BLL;
using Draberix.Solus.Comanda.ML;
using Draberix.Solus.Entity.Entities.DBSOLUS;
using Draberix.Solus.Param;
using Draberix.Sql_Assistant;
using dtDraberix.Checker;
using mdDraberix.Checker.Portaria;

namespace bsDraberix.Checker
{
    public class bsCOMANDAS
    {
        dtCOMANDAS objDtComandas;
        mdCOMANDAS objMdComandas;
        bsHISTORICOCOMANDA objHistorico;
        ComandaBO bsComanda;
        dtCLIENTES objDtClientes;

        public mdCOMANDAS ObjMdComandas
        {
            get { return objMdComandas; }
            set { objMdComandas = value; }
        }

        public bsCOMANDAS(DatabaseConnection db, Parametros par)
        {
            objDtComandas = new dtCOMANDAS();
            bsComanda = new ComandaBO(db, par);
            objDtClientes = new dtCLIENTES();
            // FNC.DtMovto is read once here, so the history writer gets whatever movement date was
            // set at construction time.
            objHistorico = new bsHISTORICOCOMANDA(db, FNC.DtMovto);
        }

        /// <summary>
        /// Builds one mdCOMANDAITENS per row of the first table. An empty list comes back when the
        /// query finds no table or no rows.
        /// </summary>
        public List<mdCOMANDAITENS> listarItensComanda(int codComanda)
        {
            List<mdCOMANDAITENS> comanditens = new List<mdCOMANDAITENS>();
            DataSet dset = objDtComandas.listaItensComanda(codComanda);

            if (dset.Tables.Count > 0 && dset.Tables[0].Rows.Count > 0)
            {
                for (int i = 0; i < dset.Tables[0].Rows.Count; i++)
                {
                    mdCOMANDAITENS comandaItem = new mdCOMANDAITENS();

                    comandaItem.CODBARRA = Draberix.Class.ConvertValue.ToString("CODBARRA", i, dset);
                    comandaItem.Descricao = Draberix.Class.ConvertValue.ToString("Descricao", i, dset);
                    comandaItem.CODCOMANDA = Draberix.Class.ConvertValue.ToInt("CODCOMANDA", i, dset);
                    comandaItem.CODVENDEDOR = Draberix.Class.ConvertValue.ToInt("CODVENDEDOR", i, dset);
                    comandaItem.DATA = Draberix.Class.ConvertValue.ToDateTime("DATA", i, dset);
                    comandaItem.DTMVTO = Draberix.Class.ConvertValue.ToDateTime("DTMVTO", i, dset);
                    comandaItem.HORA = Draberix.Class.ConvertValue.ToDateTime("HORA", i, dset);
                    comandaItem.ID = Draberix.Class.ConvertValue.ToString("ID", i, dset);
                    comandaItem.VLRTOTAL = Draberix.Class.ConvertValue.ToDecimal("VLRTOTAL", i, dset);
                    comandaItem.PRECOVENDA = Draberix.Class.ConvertValue.ToDecimal("PRECOVENDA", i, dset);
                    comandaItem.QTDE = Draberix.Class.ConvertValue.ToDecimal("QTDE", i, dset);

                    comanditens.Add(comandaItem);
                }
            }

            return comanditens;
        }
        public bool BloquearComanda(MdHistorico historico)
        {
            // Any tipo other than BLOQUEIO unblocks, so a DESBLOQUEIO entry passes false.
            bool bloqueia = (historico.tipo == enmTipoHistorico.BLOQUEIO) ? true : false;

            // History is written only when the data layer reports success. The history call's own
            // result is ignored and does not change the return value.
            bool retorno = objDtComandas.bloquearComanda(historico.codComanda, bloqueia);
            //Grava na tabela historico
            if (retorno)
            {
                objHistorico.gravaHistoricoComanda(historico);
            }

            return retorno;
        }

        /// <summary>
        /// Rejects the move with Msg set when the destination is blocked; Msg is not touched on
        /// other paths. After a successful move the steps run in this order: transfer history,
        /// per-item history, block the origin, set the destination status, update the entry time,
        /// unblock the destination, and unlink the client from the origin. The return value is
        /// ANDed only with the status update and the unblock. The origin block, item history,
        /// entry-time update and unlinking do not affect it.
        /// </summary>
        public bool transferirItens(int codComandaOrigem, int codComandaDestino, MdHistorico histTransferencia, ref string Msg)
        {
            if (objDtComandas.comandaBloqueada(codComandaDestino))
            {
                Msg = "Comanda destino está bloqueada!";
                return false;
            }
            bool retorno = objDtComandas.transferirItens(codComandaOrigem, codComandaDestino);

            if (retorno)
            {
                objHistorico.gravaHistoricoComanda(histTransferencia);
                gravarHistoricoTransferencia(codComandaOrigem, codComandaDestino, histTransferencia.dataHora, histTransferencia.dtMovto);
                // Assign copies the transfer entry, so the block record shares its time and
                // movement fields. Only tipo and codComanda are then overridden.
                MdHistorico histBloqueioDesbloqueio = new MdHistorico();
                histBloqueioDesbloqueio.Assign(histTransferencia);
                histBloqueioDesbloqueio.tipo = enmTipoHistorico.BLOQUEIO;
                histBloqueioDesbloqueio.codComanda = codComandaOrigem;
                //Bloqueia Comanda de Origem
                BloquearComanda(histBloqueioDesbloqueio);

                //Libera comanda destino
                retorno &= objDtComandas.setarStatusComanda(codComandaDestino, 1);

                // Carries the entry time from the origin comanda over to the destination, as the
                // argument order suggests.
                objDtComandas.atualizarHorarioEntrada(codComandaOrigem, codComandaDestino);

                MdHistorico histBloqueioComandaVazia = new MdHistorico();
                histBloqueioComandaVazia.Assign(histTransferencia);
                histBloqueioComandaVazia.tipo = enmTipoHistorico.DESBLOQUEIO;
                histBloqueioComandaVazia.codComanda = codComandaDestino;
                //Desbloqueia a comanda de destino
                retorno &= BloquearComanda(histBloqueioComandaVazia);

                objDtClientes.desvincularComanda(codComandaOrigem);
            }
            return retorno;
        }

        /// <summary>
        /// After the load, ObjMdComandas reflects whatever dtCOMANDAS read into its Tab.
        /// </summary>
        public void Open(int idComanda)
        {
            objDtComandas.Open(idComanda);
            objMdComandas = objDtComandas.Tab;
        }

        public DataSet listaComandas()
        {
            return objDtComandas.listarComandas();
        }
        /// <summary>
        /// Copies the caller's model into the data layer before saving. Without this step,
        /// dtCOMANDAS would save whatever it last opened.
        /// </summary>
        public bool Save(enmCrud tipoCrud)
        {
            objDtComandas.Tab = objMdComandas;
            return objDtComandas.Save(tipoCrud);
        }

        public bool existeComanda(int codComanda)
        {
            return objDtComandas.existeComanda(codComanda);
        }
        /// <summary>
        /// Collects the origin's items with status 1 and then status 3, from both the main and the
        /// auxiliary item tables. It converts each into an mdItemTransferencia and hands the whole
        /// list to gravaHistTransfItens. Any exception returns false, which transferirItens
        /// ignores.
        /// </summary>
        private bool gravarHistoricoTransferencia(int codComandaOrigem, int codComandaDestino, DateTime dataHora, DateTime dtMovto)
        {
            try
            {
                List<CMTCOMANDAVDA> lstCmtComandavda;
                List<CMTCOMANDAVDAAUX> lstCmtComandavdaAux;
                bsComanda.GetItemsByCODCOMANDAandSTATUS(codComandaOrigem, 1, out lstCmtComandavda, out lstCmtComandavdaAux);
                List<CMTCOMANDAVDA> lstItensVendidos = new List<CMTCOMANDAVDA>();
                List<CMTCOMANDAVDAAUX> lstItensVendidosAux = new List<CMTCOMANDAVDAAUX>();
                // Items are copied into accumulator lists so that both status queries end up in
                // one collection before conversion.
                lstItensVendidos.AddRange(lstCmtComandavda);
                lstItensVendidosAux.AddRange(lstCmtComandavdaAux);
                lstCmtComandavda.Clear();
                lstCmtComandavdaAux.Clear();

                //Pesquisa itens na crítica
                bsComanda.GetItemsByCODCOMANDAandSTATUS(codComandaOrigem, 3, out lstCmtComandavda, out lstCmtComandavdaAux);
                lstItensVendidos.AddRange(lstCmtComandavda);
                lstItensVendidosAux.AddRange(lstCmtComandavdaAux);
                List<mdItemTransferencia> lstItensTransf = new List<mdItemTransferencia>();
                lstItensVendidos.ForEach(i => lstItensTransf.Add(converteItem(i, codComandaOrigem, codComandaDestino, dataHora, dtMovto)));
                lstItensVendidosAux.ForEach(i => lstItensTransf.Add(converteItem(i, codComandaOrigem, codComandaDestino, dataHora, dtMovto)));
                // Sorting by id interleaves main and auxiliary items in id order instead of
                // listing every main item first.
                lstItensTransf.Sort(delegate(mdItemTransferencia a, mdItemTransferencia b) { return a.id.CompareTo(b.id); });
                return bsComanda.gravaHistTransfItens(lstItensTransf);
            }
            catch (Exception)
            {
                return false;
            }
        }
        /// <summary>
        /// Null fields get defaults. Vendedor, quantity and total become 0, DATA and HORA fall back
        /// to the transfer time, and DTMOVTO falls back to the given movement date. On an exception
        /// an empty item is returned, and the caller still adds it to the list.
        /// </summary>
        private mdItemTransferencia converteItem(CMTCOMANDAVDA item, int codComandaOrigem, int codComandaDestino, DateTime dataHora, DateTime dtMovto)
        {
            try
            {
                mdItemTransferencia retorno = new mdItemTransferencia();
                retorno.codBarra = item.CODBARRA;
                retorno.codComandaDestino = codComandaDestino;
                retorno.codComandaOrigem = codComandaOrigem;
                retorno.codVendedor = (item.CODVENDEDOR.HasValue) ? item.CODVENDEDOR.Value : 0;
                retorno.data = (item.DATA.HasValue) ? item.DATA.Value : dataHora;
                retorno.dhtransferencia = dataHora;
                retorno.dtMovto = (item.DTMOVTO.HasValue) ? item.DTMOVTO.Value : dtMovto;
                // Rebuilding from Ticks keeps the clock value but gives the DateTime an
                // Unspecified kind.
                retorno.hora = (item.HORA.HasValue) ? new DateTime(item.HORA.Value.Ticks) : dataHora;
                retorno.idCmtComandaVda = item.ID;
                retorno.qtde = (item.QTDE.HasValue) ? item.QTDE.Value : 0;
                retorno.vlrTotal = (item.VLRTOTAL.HasValue) ? item.VLRTOTAL.Value : 0;
                retorno.tipoItem = TipoItemComanda.Principal;
                return retorno;
            }
            catch
            {
                return new mdItemTransferencia();
            }
        }
        /// <summary>
        /// Same mapping as the main-item overload, except dtMovto always takes the passed movement
        /// date and the item is tagged Auxiliar.
        /// </summary>
        private mdItemTransferencia converteItem(CMTCOMANDAVDAAUX item, int codComandaOrigem, int codComandaDestino, DateTime dataHora, DateTime dtMovto)
        {
            try
            {
                mdItemTransferencia retorno = new mdItemTransferencia();
                retorno.codBarra = item.CODBARRA;
                retorno.codComandaDestino = codComandaDestino;
                retorno.codComandaOrigem = codComandaOrigem;
                retorno.codVendedor = (item.CODVENDEDOR.HasValue) ? item.CODVENDEDOR.Value : 0;
                retorno.data = (item.DATA.HasValue) ? item.DATA.Value : dataHora;
                retorno.dhtransferencia = dataHora;
                retorno.dtMovto = dtMovto;
                retorno.hora = (item.HORA.HasValue) ? new DateTime(item.HORA.Value.Ticks) : dataHora;
                retorno.idCmtComandaVda = item.ID;
                retorno.qtde = (item.QTDE.HasValue) ? item.QTDE.Value : 0;
                retorno.vlrTotal = (item.VLRTOTAL.HasValue) ? item.VLRTOTAL.Value : 0;
                retorno.tipoItem = TipoItemComanda.Auxiliar;
                return retorno;
            }
            catch
            {
                return new mdItemTransferencia();
            }
        }
    }
}
