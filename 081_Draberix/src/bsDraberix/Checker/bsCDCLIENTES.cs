/*
 * Business layer for client records. Open loads one client row from dtCLIENTES into the
 * mdCDCLIENTES held in Tab, and Save hands whatever Tab holds back to dtCLIENTES.
 * pesquisarEcontrar runs a filtered search and then reopens the matching client by code, so
 * callers read the result from Tab. Exceptions are swallowed throughout: a failed Open leaves Tab
 * as it was, and a failed Save returns false. capturarImagem builds the per-client photo path and
 * triggers the native webcam capture through FNC.
 */
using System.Data;

using mdDraberix.Checker.Portaria;

using dtDraberix.Checker;

using Draberix.Sql_Assistant;
using Draberix.Class;

namespace bsDraberix.Checker
{
    public class bsCDCLIENTES : mdlCrud
    {
        public mdCDCLIENTES Tab
        {
            get { return _Tab; }
            set { _Tab = value; }
        }
        public PESQUISAS ObjPesquisas
        {
            get { return _objPesquisas; }
            set { _objPesquisas = value; }
        }

        //****Variáveis***************************************************
        private mdCDCLIENTES _Tab = new mdCDCLIENTES();
        private PESQUISAS _objPesquisas = new PESQUISAS();
        public mdStructs _objStructs = new mdStructs();
        //****************************
        public bsCDCLIENTES()
        {
        }

        /// <summary>
        /// When the query returns no table or no rows, _Tab keeps whatever it held before. A thrown
        /// exception also leaves it untouched, since the catch is empty.
        /// </summary>
        public override void Open(int id)
        {
            try
            {
                DataSet dset = new dtCLIENTES().openCliente(id);
                if (dset.Tables.Count > 0 && dset.Tables[0].Rows.Count > 0)
                {
                    // A fresh model replaces _Tab, so any field not mapped below starts at its
                    // default instead of carrying over from a previously opened client.
                    _Tab = new mdCDCLIENTES();
                    _Tab.CODCLI = ConvertValue.ToInt("CODCLI", dset);
                    _Tab.TIPOCLI = ConvertValue.ToInt("TIPOCLI", dset);
                    _Tab.TIPOJURFIS = ConvertValue.ToString("TIPOJURFIS", dset);
                    _Tab.RAZAOSOCIAL = ConvertValue.ToString("RAZAOSOCIAL", dset);
                    _Tab.CPF = ConvertValue.ToString("CPF", dset);
                    _Tab.RG = ConvertValue.ToString("RG", dset);
                    _Tab.DOCESTRANGEIRO = ConvertValue.ToString("DOCESTRANGEIRO", dset);
                    _Tab.EMAIL = ConvertValue.ToString("EMAIL", dset);
                    _Tab.FONE = ConvertValue.ToString("FONE", dset);
                    _Tab.CELULAR = ConvertValue.ToString("CELULAR", dset);
                    _Tab.OBS = ConvertValue.ToString("OBS", dset);
                    _Tab.DTCADAST = ConvertValue.ToDateTime("DTCADAST", dset);
                    _Tab.DTALTER = ConvertValue.ToDateTime("DTALTER", dset);
                    _Tab.DTNASC = ConvertValue.ToDateTime("DTNASC", dset);
                    _Tab.BLOQCLI = ConvertValue.ToString("BLOQCLI", dset);
                    _Tab.MOTBLOQCLI = ConvertValue.ToString("MOTBLOQCLI", dset);
                    _Tab.INATIVO = ConvertValue.ToString("INATIVO", dset);
                    _Tab.DTALTER = ConvertValue.ToDateTime("DTALTER", dset);
                    _Tab.HRALTER = ConvertValue.ToDateTime("HRALTER", dset);
                    _Tab.CODCOMANDA = ConvertValue.ToInt("CODCOMANDA", dset);
                    _Tab.SEXO = ConvertValue.ToString("SEXO", dset);
                }
            }
            catch
            {
            }
        }

        /// <summary>
        /// Returns dtCLIENTES.salvarCliente's result for the current _Tab. It returns false when
        /// _Tab is null or when building or saving throws.
        /// </summary>
        public override bool Save(enmCrud tp)
        {
            try
            {
                if (_Tab != null)
                {
                    bool ret = false;

                    dtCLIENTES dt = new dtCLIENTES(_Tab);

                    ret = dt.salvarCliente(tp);

                    return ret;
                }
            }
            catch
            { }

            return false;
        }
        //-----------------------------------------------------------------------

        public DataTable listaComandas(dtDraberix.Checker.enmStatusComanda oStatusComanda)
        {
            // Delegates to PESQUISAS.listaComandas, which turns the status into a WHERE condition
            // and returns only the CODCOMANDA column.
            return ObjPesquisas.listaComandas(oStatusComanda);
        }

        public bool bloquearDesbloquear()
        {
            if (Tab.BLOQCLI == "S")
            {
            }


            return false;
        }

        /// <summary>
        /// Builds the file path from the configured folder, e.g. client 42 gives the folder
        /// followed by \CODCLI(42).jpg. The path is returned even when the capture reports failure,
        /// and the caller learns of that failure through capturouImagem. Only an exception, such as
        /// the native DLL failing to load, returns "" and leaves the flag unchanged.
        /// </summary>
        public string capturarImagem(ref bool capturouImagem, int codCli)
        {
            try
            {
                string pasta = Global.dados.par.Geral.PastaImagensClientes;
                pasta = pasta + @"\CODCLI(" + codCli.ToString() + ")" + ".jpg";
                capturouImagem = FNC.CapturarFoto(0, pasta);
                return pasta;
            }
            catch
            {
                return "";
            }
        }

        /// <summary>
        /// Tab is reset first, so a search with no match returns an empty model rather than the
        /// previously opened client.
        /// </summary>
        public mdCDCLIENTES pesquisarEcontrar(mdStructs.filtrosCliente filtros)
        {
            Tab = new mdCDCLIENTES();
            try
            {
                DataSet dset = new dtCLIENTES().pesquisaCliente(filtros);

                if (dset.Tables.Count > 0 && dset.Tables[0].Rows.Count > 0)
                {
                    // Open runs a second query by the found CODCLI and replaces Tab with the fully
                    // mapped row.
                    Open(ConvertValue.ToInt("CODCLI", dset));
                }

            }
            catch
            {
            }
            return Tab;
        }

        /// <summary>
        /// Returns the raw search result, all matching rows, without mapping them into a model.
        /// </summary>
        public DataSet pesquisaClientes(mdStructs.filtrosCliente filtros)
        {
            return new dtCLIENTES().pesquisaCliente(filtros);
        }

        public DataTable pesquisaNomes()
        {
            return new dtCLIENTES().nomeClientes();
        }
    }
}
