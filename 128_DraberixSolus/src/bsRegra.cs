/*
 * Loads, saves and checks tax rule rows in CDREGRAS through the mdRegra object held in _Tab. Open
 * fills _Tab from one row. Save writes _Tab as an insert, or as an update keyed on idRegra.
 * validarCombinacao asks whether a tax situation, CFOP and rate combination exists as an active
 * rule. The rule type decides which of CODALIQ and PERCICMSCR applies: product rules use the rate
 * code, note-entry rules use the credit percentage, and Save writes null to the other column.
 */
using System;
using System.Linq;
using Draberix.Sql_Assistant;
using Draberix.Database;
using System.Data;
using Draberix.Class;

namespace Draberix.Solus
{
    public class bsRegra : mdlCrud
    {
        /// <summary>
        /// Created with the object, so Open, Save and Assign have a target even before any Tab is
        /// set.
        /// </summary>
        private mdRegra _Tab = new mdRegra();

        public bsRegra(DatabaseConnection adb, SqlAssistant asa)
            : base(adb, asa)
        { }

        /// <summary>
        /// Informa o layout da tabela
        /// </summary>
        public mdRegra Tab
        {
            set { _Tab = value; }
            get { return _Tab; }
        }

        public override void Open(int id)
        {
            // If no row matches the id, the block below is skipped and _Tab keeps the values it
            // already had.
            DataSet Ds = db.AsDataset(
                " Select * from CDREGRAS where IDREGRA = " + id.ToString()
            );

            if (Ds.Tables.Count > 0 && Ds.Tables[0].Rows.Count > 0)
            {
                _Tab.idRegra = ConvertValue.ToInt("IDREGRA", Ds);
                // Any TIPOREGRA other than 'P', including an empty one, is read as ENTRADA_NOTA.
                _Tab.tipoRegra = ConvertValue.ToString("TIPOREGRA", Ds) == "P" ? enmTipoRegra.CADPRODUTO : enmTipoRegra.ENTRADA_NOTA;
                _Tab.codTrib = ConvertValue.ToInt("CODTRIB", Ds);
                _Tab.codCfop = ConvertValue.ToInt("CODCFOP", Ds);
                // The column is read as text first, so an empty value becomes null instead of
                // being passed through ToInt. PERCICMSCR below is handled the same way.
                if (string.IsNullOrEmpty(ConvertValue.ToString("CODALIQ", Ds)))
                    _Tab.codAliq = null;
                else
                    _Tab.codAliq = ConvertValue.ToInt("CODALIQ", Ds);
                if (string.IsNullOrEmpty(ConvertValue.ToString("PERCICMSCR", Ds)))
                    _Tab.percIcmsCredito = null;
                else
                    _Tab.percIcmsCredito = ConvertValue.ToDecimal("PERCICMSCR", Ds);
                _Tab.dtalter = ConvertValue.ToDateTime("DTALTER", Ds);
                _Tab.hralter = ConvertValue.ToDateTime("HRALTER", Ds);
                _Tab.codusuario = ConvertValue.ToInt("CODUSUARIO", Ds);
                _Tab.inativo = ConvertValue.ToBool("INATIVO", Ds);
            }
        }

        /// <summary>
        /// Copies from the other object's Tab into this object's own _Tab through mdRegra.Assign.
        /// </summary>
        public void Assign(bsRegra bs)
        {
            _Tab.Assign(bs.Tab);
        }

        public override bool Save(enmCrud tp)
        {
            sa.Clear();
            sa.Table = "CDREGRAS";

            // For a tipoRegra other than these two, none of TIPOREGRA, CODALIQ or PERCICMSCR is
            // added.
            if (_Tab.tipoRegra == enmTipoRegra.CADPRODUTO)
            {
                sa.AddField("TIPOREGRA", "P");
                // With no rate code, CODALIQ is left out of the field list rather than written as
                // null.
                if (_Tab.codAliq.HasValue)
                    sa.AddField("CODALIQ", _Tab.codAliq.Value);
                sa.AddField("PERCICMSCR", null);
            }
            else if (_Tab.tipoRegra == enmTipoRegra.ENTRADA_NOTA)
            {
                sa.AddField("TIPOREGRA", "E");
                sa.AddField("CODALIQ", null);
                if (_Tab.percIcmsCredito.HasValue)
                    sa.AddField("PERCICMSCR", _Tab.percIcmsCredito.Value);
            }

            sa.AddField("CODTRIB", _Tab.codTrib);
            sa.AddField("CODCFOP", _Tab.codCfop);
            sa.AddField("DTALTER", enmTypeDateField.Date, _Tab.dtalter);
            sa.AddField("HRALTER", enmTypeDateField.Time, _Tab.hralter);
            sa.AddField("CODUSUARIO", _Tab.codusuario);
            sa.AddField("INATIVO", _Tab.inativo);

            // Any tp other than Insert runs an update keyed on _Tab.idRegra, so the id must
            // already be loaded or set.
            if (tp == enmCrud.Insert)
                return sa.Insert();
            else
                return sa.Update(" where IDREGRA = " + _Tab.idRegra.ToString());
        }

        public bool validarCombinacao(int CodTrib, string CFOP, int codAliq,
            out string msgErro)
        {
            // The overload is picked by the argument type. An int rate code means a product rule,
            // and the credit percentage is passed as null.
            return validarCombinacao(enmTipoRegra.CADPRODUTO, CodTrib, CFOP, codAliq, null, out msgErro);
        }

        public bool validarCombinacao(int CodTrib, string CFOP, decimal PercAliqCredito,
            out string msgErro)
        {
            // A decimal percentage means a note-entry rule, and the rate code is passed as null.
            return validarCombinacao(enmTipoRegra.ENTRADA_NOTA, CodTrib, CFOP, null, PercAliqCredito, out msgErro);
        }

        private bool validarCombinacao(enmTipoRegra tipoRegra, int CodTrib, string CFOP, int? codAliq, decimal? PercAliqCredito,
            out string msgErro)
        {
            msgErro = null;

            try
            {
                // When this parameter is off, no query runs and every combination is accepted at
                // the final return true.
                if (Global.Dados.par.Geral.AplicaRegraCSTCFOPAliq)
                {
                    string vLocal = null;
                    string wAliquotaFiltro = null;
                    string vCSTFiltro = null;
                    string vAliquotaErro = null;
                    string vCFOPFiltro = null;

                    if (tipoRegra == enmTipoRegra.CADPRODUTO)
                    {
                        vLocal = "'P'";
                        // The rate code is compared as quoted text. For example, codAliq 3 gives "
                        // AND CODALIQ = '3'".
                        wAliquotaFiltro = " AND CODALIQ = '" + (codAliq.HasValue ? codAliq.Value.ToString() : null) + "'";
                        vCSTFiltro = "Situação Tributária";
                        vAliquotaErro = "Alíquota ECF";
                        vCFOPFiltro = "CFOP de Venda";
                    }
                    else if (tipoRegra == enmTipoRegra.ENTRADA_NOTA)
                    {
                        vLocal = "'E'";
                        // The comma is replaced so that a decimal printed with a comma separator,
                        // such as 12,5, reaches the SQL as 12.5.
                        wAliquotaFiltro = " AND PERCICMSCR = " + (PercAliqCredito.HasValue ? PercAliqCredito.Value.ToString().Replace(',', '.') : null);
                        vCSTFiltro = "CST de saída";
                        vAliquotaErro = "Alíquota de Crédito de ICMS";
                        vCFOPFiltro = "CFOP de Destino";
                    }

                    long vCodCfop;
                    // A CFOP that is not a whole number, such as an empty string or text with
                    // letters, returns false with msgErro still null.
                    if (!long.TryParse(CFOP, out vCodCfop))
                        return false;

                    String sql = "SELECT * FROM CDREGRAS WHERE TIPOREGRA = " + vLocal +
                        " AND CODTRIB = " + CodTrib.ToString() + " AND CODCFOP = " + vCodCfop.ToString() + wAliquotaFiltro;

                    DataSet Ds = Global.Dados.db.AsDataset(sql);

                    String msgGeral = "A utilização desta combinação de " + vCSTFiltro + ", " + vCFOPFiltro + " e " + vAliquotaErro + " ";

                    // When a matching rule exists, its INATIVO flag decides the result: inactive
                    // gives false with a message, active gives true.
                    if (Ds.Tables.Count > 0 && Ds.Tables[0].Rows.Count > 0)
                    {
                        bool vInativo = ConvertValue.ToBool("INATIVO", Ds);

                        if (vInativo)
                        {
                            msgErro = msgGeral + "está inativa!\nFavor utilizar uma combinação ativa.";

                            return false;
                        }
                        else
                            return true;
                    }
                    else
                        msgErro = msgGeral + "não é permitida!\nFavor utilizar uma combinação permitida.";
                    // Reached only when no matching rule exists, after the "não é permitida"
                    // message is set.
                    return false;
                }
                return true;
            }
            catch(Exception e)
            {
                // Any exception is logged with every parameter and the combination is treated as
                // refused. msgErro stays null.
                Global.logEv.Save("Erro ao validar a combinação no cadastro de regras. Parâmetros => Tipo = " + tipoRegra.ToString()
                    + " CODTRIB = " + CodTrib.ToString() +
                    " CFOP = " + CFOP + " CODALIQ = " + (codAliq.HasValue ? codAliq.Value.ToString() : "NULL") +
                    " PERCICMSCR = " + (PercAliqCredito.HasValue ? PercAliqCredito.Value.ToString() : "NULL"), e);
                return false;
            }
        }
    }
}
