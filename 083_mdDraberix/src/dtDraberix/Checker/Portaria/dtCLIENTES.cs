/*
 * Reads and writes client records in CDCLIENTES and detaches clients from tabs at the gate exit.
 * salvarCliente copies the fields of the mdCDCLIENTES model held in ObjMdCdClientes into the
 * shared SqlAssistant of Global.dados. It then runs an insert, or an update keyed on CODCLI, so
 * the model must be set through the constructor or the property first. delisgaClienteComanda
 * chains two direct updates with a history record written by dtHISTORICOCOMANDA. All database
 * access goes through Global.dados, which Global.ConectarBanco creates.
 */
using System;
using mdDraberix.Checker.Portaria;
using System.Data;
using Draberix.Sql_Assistant;
using Draberix.Solus.Comanda.ML;
using Draberix.Log_Events;
using Draberix.Checker.Historico;
using dtDraberix.Checker.Portaria;

namespace dtDraberix.Checker.Portaria
{
    #region DatatableClientes
    public class dtCLIENTES
    {
        /// <summary>
        /// The model whose values salvarCliente writes; if it is null, salvarCliente returns false
        /// without touching the database.
        /// </summary>
        private mdCDCLIENTES _objMdCdClientes;

        #region Construtores e Propriedades

        /// <summary>
        /// Leaves the model null, so ObjMdCdClientes must be set before calling salvarCliente.
        /// </summary>
        public dtCLIENTES()
        {

        }

        public dtCLIENTES(mdCDCLIENTES oObjMdCdClientes) 
        {
            this._objMdCdClientes = oObjMdCdClientes;
        }

        /// <summary>
        /// Replacing the model between calls changes which record the next update targets, because
        /// the WHERE clause reads CODCLI from it.
        /// </summary>
        public mdCDCLIENTES ObjMdCdClientes
        {
            get { return _objMdCdClientes; }
            set { _objMdCdClientes = value; }
        }

        #endregion

        #region Métodos Públicos
        /// <summary>
        /// Returns all columns of the client with code codCli. On any exception, the empty DataSet
        /// created first is returned.
        /// </summary>
        public DataSet openCliente(int codCli)
        {
            DataSet dsLocal = new DataSet();
            try
            {
                // The code is compared as quoted text; codCli 42 becomes CODCLI = '42'.
                string strSQL = " SELECT * FROM CDCLIENTES WHERE CODCLI = '" + codCli.ToString() + "'";
                dsLocal = Global.dados.db.AsDataset(strSQL);
            }
            catch (Exception exc) { }
            return dsLocal;
        }

        /// <summary>
        /// Returns the assistant's Insert or Update result, or false when anything throws.
        /// </summary>
        public bool salvarCliente(enmCrud tipoCrud)
        {
            try
            {
                if (_objMdCdClientes != null)
                {
                    // The assistant is shared through Global.dados with other classes such as
                    // dtHISTORICOBLOQCLI. Clear drops fields left by an earlier statement before
                    // this one is built.
                    Global.dados.sqa.Clear();
                    Global.dados.sqa.Table = "CDCLIENTES";
                    // TIPOCLI is always written as 1, whatever the model holds.
                    Global.dados.sqa.AddField("TIPOCLI", 1);  
                    Global.dados.sqa.AddField("TIPOJURFIS", _objMdCdClientes.TIPOJURFIS);
                    Global.dados.sqa.AddField("RAZAOSOCIAL", _objMdCdClientes.RAZAOSOCIAL);
                    Global.dados.sqa.AddField("FANTASIA", _objMdCdClientes.FANTASIA);
                    Global.dados.sqa.AddField("CNPJ", _objMdCdClientes.CNPJ);                    
                    Global.dados.sqa.AddField("IE", _objMdCdClientes.IE);
                    Global.dados.sqa.AddField("CPF", _objMdCdClientes.CPF);
                    Global.dados.sqa.AddField("RG", _objMdCdClientes.RG);
                    Global.dados.sqa.AddField("ENDERECO", _objMdCdClientes.ENDERECO);
                    Global.dados.sqa.AddField("COMPLEMENTO", _objMdCdClientes.COMPLEMENTO);
                    Global.dados.sqa.AddField("BAIRRO", _objMdCdClientes.BAIRRO);
                    Global.dados.sqa.AddField("CEP", _objMdCdClientes.CEP);
                    Global.dados.sqa.AddField("CXPOSTAL", _objMdCdClientes.CXPOSTAL);
                    Global.dados.sqa.AddField("CIDADE", _objMdCdClientes.CIDADE);
                    Global.dados.sqa.AddField("ESTADO", _objMdCdClientes.ESTADO);
                    Global.dados.sqa.AddField("EMAIL", _objMdCdClientes.EMAIL);
                    Global.dados.sqa.AddField("WEBSITE", _objMdCdClientes.WEBSITE);
                    Global.dados.sqa.AddField("FONE", _objMdCdClientes.FONE);
                    Global.dados.sqa.AddField("FONE2", _objMdCdClientes.FONE2);
                    Global.dados.sqa.AddField("CELULAR", _objMdCdClientes.CELULAR);
                    Global.dados.sqa.AddField("FAX", _objMdCdClientes.FAX);
                    Global.dados.sqa.AddField("OBS", _objMdCdClientes.OBS);
                    Global.dados.sqa.AddField("CONTATO", _objMdCdClientes.CONTATO);
                    Global.dados.sqa.AddField("ENDCOBR", _objMdCdClientes.ENDCOBR);
                    Global.dados.sqa.AddField("COMPLCOBR", _objMdCdClientes.COMPLCOBR);
                    Global.dados.sqa.AddField("BAIRROCOBR", _objMdCdClientes.BAIRROCOBR);
                    Global.dados.sqa.AddField("CEPCOBR", _objMdCdClientes.CEPCOBR);
                    Global.dados.sqa.AddField("ESTADOCOBR", _objMdCdClientes.ESTADOCOBR);
                    Global.dados.sqa.AddField("CIDADECOBR", _objMdCdClientes.CIDADECOBR);
                    Global.dados.sqa.AddField("ENDENTRG", _objMdCdClientes.ENDENTRG);
                    Global.dados.sqa.AddField("COMPLENTRG", _objMdCdClientes.COMPLENTRG);
                    Global.dados.sqa.AddField("BAIRROENTRG", _objMdCdClientes.BAIRROENTRG);
                    Global.dados.sqa.AddField("CEPENTRG", _objMdCdClientes.CEPENTRG);
                    Global.dados.sqa.AddField("ESTADOENTRG", _objMdCdClientes.ESTADOENTRG);
                    Global.dados.sqa.AddField("CIDADEENTRG", _objMdCdClientes.CIDADEENTRG);
                    // The three date fields are passed with the Date field type together with
                    // the model's value.
                    Global.dados.sqa.AddField("DTCADAST", Draberix.Database.enmTypeDateField.Date, _objMdCdClientes.DTCADAST);
                    Global.dados.sqa.AddField("DTALTER", Draberix.Database.enmTypeDateField.Date, _objMdCdClientes.DTALTER);
                    Global.dados.sqa.AddField("DTNASC", Draberix.Database.enmTypeDateField.Date, _objMdCdClientes.DTNASC);
                    Global.dados.sqa.AddField("RENDA", _objMdCdClientes.RENDA);
                    Global.dados.sqa.AddField("CARGO", _objMdCdClientes.CARGO);
                    Global.dados.sqa.AddField("EMPRESA", _objMdCdClientes.EMPRESA);
                    Global.dados.sqa.AddField("FONEEMPR", _objMdCdClientes.FONEEMPR);
                    Global.dados.sqa.AddField("PERMITEBARRAR", _objMdCdClientes.PERMITEBARRAR);
                    Global.dados.sqa.AddField("DIAVCTOFATCARD", _objMdCdClientes.DIAVCTOFATCARD);
                    Global.dados.sqa.AddField("BLOQCARTAO", _objMdCdClientes.BLOQCARTAO);
                    Global.dados.sqa.AddField("MOTBLOQCARD", _objMdCdClientes.MOTBLOQCARD);
                    Global.dados.sqa.AddField("BLOQCLI", _objMdCdClientes.BLOQCLI);
                    Global.dados.sqa.AddField("MOTBLOQCLI", _objMdCdClientes.MOTBLOQCLI);
                    Global.dados.sqa.AddField("NRCARTAO", _objMdCdClientes.NRCARTAO);
                    Global.dados.sqa.AddField("LIMITECRED", _objMdCdClientes.LIMITECRED);
                    Global.dados.sqa.AddField("SALDO", _objMdCdClientes.SALDO);
                    Global.dados.sqa.AddField("CENTROCUSTO", _objMdCdClientes.CENTROCUSTO);
                    Global.dados.sqa.AddField("CLIAUTORIZADO1", _objMdCdClientes.CLIAUTORIZADO1);
                    Global.dados.sqa.AddField("CLIAUTORIZADO2", _objMdCdClientes.CLIAUTORIZADO2);
                    Global.dados.sqa.AddField("INATIVO",_objMdCdClientes.INATIVO);
                    Global.dados.sqa.AddField("DTALTER", Draberix.Database.enmTypeDateField.Date, _objMdCdClientes.DTALTER);
                    // HRALTER uses the Time field type rather than Date.
                    Global.dados.sqa.AddField("HRALTER", Draberix.Database.enmTypeDateField.Time, _objMdCdClientes.HRALTER);
                    Global.dados.sqa.AddField("IDSERVER", _objMdCdClientes.IDSERVER);
                    Global.dados.sqa.AddField("ENVIADO", _objMdCdClientes.ENVIADO);
                    Global.dados.sqa.AddField("DATAVALCARD", _objMdCdClientes.DATAVALCARD);
                    Global.dados.sqa.AddField("SENHA", _objMdCdClientes.SENHA);
                    Global.dados.sqa.AddField("USAPDA", _objMdCdClientes.USAPDA);
                    Global.dados.sqa.AddField("IE_PRODUTOR", _objMdCdClientes.IE_PRODUTOR);
                    Global.dados.sqa.AddField("CODZONA", _objMdCdClientes.CODZONA);
                    Global.dados.sqa.AddField("REFERENCIAENDERECO", _objMdCdClientes.REFERENCIAENDERECO);
                    Global.dados.sqa.AddField("CODPESSOA", _objMdCdClientes.CODPESSOA);
                    Global.dados.sqa.AddField("NRCASA", _objMdCdClientes.NRCASA);
                    Global.dados.sqa.AddField("CODCOMANDA", _objMdCdClientes.CODCOMANDA);
                    Global.dados.sqa.AddField("SEXO", _objMdCdClientes.SEXO);

                    // The fields collected above serve both branches; only the final statement
                    // differs.
                    if (tipoCrud == enmCrud.Insert)
                    {
                        // CODCLI is passed by name to Insert and is not in the field list above.
                        return Global.dados.sqa.Insert("CODCLI"); 
                    }
                    else if (tipoCrud == enmCrud.Update)
                    {
                        // Updates use the CODCLI of the current model, so it must hold the code of
                        // an existing client.
                        return Global.dados.sqa.Update(" WHERE CODCLI = '" + this.ObjMdCdClientes.CODCLI.ToString() + "'"); 
                    }

                }
            }
            catch (Exception exc)
            {
                return false;
            }
            // Reached when the model is null or when tipoCrud is neither Insert nor Update.
            return false;
        }
        public bool atualizarCliente(mdCDCLIENTES objMdCdClientes)
        {
            try
            {
            }
            catch (Exception ex)
            {
                return false;
            }
            return true;
        }
        /// <summary>
        /// Detaches every client linked to the tab, stamps the tab's gate exit time, then records
        /// the history entry. Each step runs only if the previous one returned true. The first
        /// false, or any exception, gives false, and steps already run stay applied.
        /// </summary>
        public bool delisgaClienteComanda(MdHistorico historico)
        {
            try
            {
                // The history object is built from the same MdHistorico whose codComanda drives
                // both updates.
                dtHISTORICOCOMANDA hiscomanda = new dtHISTORICOCOMANDA(historico, Global.dados.db);
                // Every client row whose CODCOMANDA equals the tab code loses the link, not just
                // one client.
                string strSQL = " UPDATE CDCLIENTES SET CODCOMANDA = NULL WHERE CODCOMANDA = '" + historico.codComanda.ToString() + "'";
                bool result = Global.dados.db.ToModify(strSQL);
                if (result)
                {
                    // The exit time comes from the database server clock, not the local machine.
                    result = Global.dados.db.ToModify(string.Format("update CMTCOMANDAS set DHSAIDA_PORTARIA = GETDATE() where CODCOMANDA = '{0}'", historico.codComanda));
                    if (result)
                    {
                        // History is written only after both updates succeed, so a failed update
                        // leaves no history entry.
                        result = hiscomanda.gravaHistorico();
                    }
                }


                return result;
            }
            catch
            {
                return false;
            }
        }
        /// <summary>
        /// Maps each of the six history kinds to its two-letter code, for example SAIDA to SA. Any
        /// other value gives an empty string.
        /// </summary>
        public string defineTipoHistorico(enmTipoHistorico tipoHistorico)
        {
            switch (tipoHistorico)
            {
                case enmTipoHistorico.VINCULO: return "VI";
                case enmTipoHistorico.ENTRADA: return "EN";
                case enmTipoHistorico.SAIDA: return "SA";
                case enmTipoHistorico.BLOQUEIO: return "BL";
                case enmTipoHistorico.DESBLOQUEIO: return "DE";
                case enmTipoHistorico.TRANSFERENCIA: return "TR";
                default: return "";
            }
        }

        #endregion

    }
    #endregion    
}
