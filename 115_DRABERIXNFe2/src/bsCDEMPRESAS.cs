/*
 * Loads and saves one company row of CDEMPRESAS in the Tab object, using the connection and SQL
 * assistant held by the mdlCrud base. Open fills Tab by id or by the AUTENTICACAO key and masks
 * the account and certificate passwords as "******". Save writes Tab back and leaves unchanged in
 * the table any secret that is still masked or empty. Save also rebuilds AUTENTICACAO as the
 * encrypted digits of the CNPJ, the key that Open(string), getConfiguracaoEmail and
 * GlobalNfe.getDbNFe use to find companies. getConfiguracaoEmail swaps in its own configuration
 * connection and drops it afterwards.
 */
using System;

namespace DRABERIX.NFe2
{
    public class bsCDEMPRESAS : Draberix.Sql_Assistant.mdlCrud
    {
        public bsCDEMPRESAS(Draberix.Database.DatabaseConnection adb, Draberix.Sql_Assistant.SqlAssistant asa)
            : base(adb, asa)
        {
            Tab = new CDEMPRESAS();
            dbu = new Draberix.Database.dbUtils(adb);
        }

        /// <summary>
        /// This constructor does not set dbu, so Open(string) needs the two-argument constructor.
        /// </summary>
        public bsCDEMPRESAS()
        {
            Tab = new CDEMPRESAS();
        }

        Draberix.Database.dbUtils dbu { get; set; }
        public CDEMPRESAS Tab { get; set; }

        /// <summary>
        /// Keeps only the digits of the CNPJ: "12.345.678/0001-90" gives "12345678000190", which is
        /// what Save encrypts into AUTENTICACAO.
        /// </summary>
        public string NrCNPJ 
        { 
            get 
            { 
                return getNumeros(Tab.CNPJ); 
            } 
        }

        /// <summary>
        /// Both outputs stay null when no row has the id; the password is returned as stored,
        /// without the mask that PreencheTab applies.
        /// </summary>
        public void getDadosCertificado(int idEmpresa, out string caminho, out string senha)
        {
            caminho = null;
            senha = null;

            System.Data.DataSet ds_Certificado = base.db.AsDataset("SELECT CAMINHO_CERTIFICADO, SENHA_CERTIFICADO FROM CDEMPRESAS where IDEMPRESA = " + idEmpresa.ToString());

            if (ds_Certificado.Tables.Count > 0 && ds_Certificado.Tables[0].Rows.Count > 0)
            {
                caminho = Draberix.Class.ConvertValue.ToString("CAMINHO_CERTIFICADO", ds_Certificado);
                senha = Draberix.Class.ConvertValue.ToString("SENHA_CERTIFICADO", ds_Certificado);
            }
        }

        /// <summary>
        /// Updates only the three certificate columns of the company and returns whether the
        /// assistant's update succeeded.
        /// </summary>
        public bool SaveDadosCertificado(int idEmpresa, string caminho, string senha, string nome)
        {
            base.sa.Clear();
            base.sa.Table = "CDEMPRESAS";
            base.sa.AddField("CAMINHO_CERTIFICADO", caminho);
            base.sa.AddField("SENHA_CERTIFICADO", senha);
            base.sa.AddField("NOME_CERTIFICADO", nome);

            bool Ssim = base.sa.Update(" where IDEMPRESA = " + idEmpresa.ToString());

            return Ssim;
        }

        private void PreencheTab(string xsql)
        {
            System.Data.DataSet rs = base.db.AsDataset(xsql);

            // With no row, Tab keeps whatever it held before, so a failed lookup can leave data
            // from an earlier Open.
            if (rs.Tables.Count != 0 && (rs.Tables)[0].Rows.Count != 0)
            {
                Tab.IDEMPRESA = Draberix.Class.ConvertValue.ToInt("IDEMPRESA", rs);
                Tab.RAZAOSOCIAL = Draberix.Class.ConvertValue.ToString("RAZAOSOCIAL", rs);
                Tab.FANTASIA = Draberix.Class.ConvertValue.ToString("FANTASIA", rs);
                Tab.IE = Draberix.Class.ConvertValue.ToString("IE", rs);
                Tab.IM = Draberix.Class.ConvertValue.ToString("IM", rs);
                Tab.TELEFONE = Draberix.Class.ConvertValue.ToString("TELEFONE", rs);
                Tab.FAX = Draberix.Class.ConvertValue.ToString("FAX", rs);
                Tab.CNPJ = Draberix.Class.ConvertValue.ToString("CNPJ", rs);
                // The real passwords are never loaded; Save recognises this mask and skips those
                // columns, so saving a loaded company keeps the stored values.
                Tab.SENHA = "******";
                Tab.DBNAME = Draberix.Class.ConvertValue.ToString("DBNAME", rs);
                Tab.ENDERECO = Draberix.Class.ConvertValue.ToString("ENDERECO", rs);
                Tab.NRCASA = Draberix.Class.ConvertValue.ToInt("NRCASA", rs);
                Tab.COMPLEMENTO = Draberix.Class.ConvertValue.ToString("COMPLEMENTO", rs);
                Tab.BAIRRO = Draberix.Class.ConvertValue.ToString("BAIRRO", rs);
                Tab.CEP = Draberix.Class.ConvertValue.ToString("CEP", rs);
                Tab.AUTENTICACAO = Draberix.Class.ConvertValue.ToString("AUTENTICACAO", rs);
                Tab.CAMINHO_CERTIFICADO = Draberix.Class.ConvertValue.ToString("CAMINHO_CERTIFICADO", rs);
                Tab.SENHA_CERTIFICADO = "******";
                Tab.IDMUNICIPIO = Draberix.Class.ConvertValue.ToInt("IDMUNICIPIO", rs);
                Tab.MUNICIPIO = Draberix.Class.ConvertValue.ToString("MUNICIPIO", rs);
                Tab.INATIVO = Draberix.Class.ConvertValue.ToBool("INATIVO", rs);
                // Only "P" means production; any other value, empty included, loads as
                // homologation.
                Tab.AMBIENTE = Draberix.Class.ConvertValue.ToString("AMBIENTE", rs) == "P" ? CDEMPRESAS.TipoAmbiente.Producao : CDEMPRESAS.TipoAmbiente.Homologacao;
                Tab.SMTP_CLIENT = Draberix.Class.ConvertValue.ToString("SMTP_CLIENT", rs);
                Tab.SMTP_USER = Draberix.Class.ConvertValue.ToString("SMTP_USER", rs);
                // The SMTP password is loaded unmasked, and its column names differ from the
                // property names (SMTP_PASSWORD, SMTP_ENABLESSL).
                Tab.SMTP_PASSWD = Draberix.Class.ConvertValue.ToString("SMTP_PASSWORD", rs);
                Tab.SMTP_PORT = Draberix.Class.ConvertValue.ToInt("SMTP_PORT", rs);
                Tab.SMTP_AUTHENTICATION = Draberix.Class.ConvertValue.ToBool("SMTP_AUTHENTICATION", rs);
                Tab.SMTP_ENABLE_SSL = Draberix.Class.ConvertValue.ToBool("SMTP_ENABLESSL", rs);
                Tab.REGIME_TRIBUTACAO = this.getRegime_Tributario(Draberix.Class.ConvertValue.ToInt("REGIME_TRIBUTACAO", rs));
                Tab.VLR_MENSALIDADE = Draberix.Class.ConvertValue.ToDecimal("VLR_MENSALIDADE", rs);
                Tab.QTDE_NOTAS_MENSALIDADE = Draberix.Class.ConvertValue.ToInt("QTDE_NOTAS_MENSALIDADE", rs);
                Tab.VLRUN_NOTA_EXCEDENTE = Draberix.Class.ConvertValue.ToDecimal("VLRUN_NOTA_EXCEDENTE", rs);
            }
        }

        public override void Open(int id)
        {
            PreencheTab(" Select * from CDEMPRESAS where IDEMPRESA = " + id.ToString());
        }

        public void Open(string CNPJ_Cripto)
        {
            if (CNPJ_Cripto == null)
            {
                CNPJ_Cripto = "";
            }
            // dbu.QuotedStr quotes the key for the SQL text, and a null key searches for an empty
            // string.
            PreencheTab(" Select * from CDEMPRESAS where AUTENTICACAO = " + this.dbu.QuotedStr(CNPJ_Cripto.ToString()));
        }

        private string getNumeros(string CNPJ)
        {
            string nrCNPJ = "";
            for (int i = 0; i < CNPJ.Length; i++)
            {
                if (Char.IsNumber(CNPJ[i]))
                    nrCNPJ += CNPJ[i].ToString();
            }
            return nrCNPJ;
        }

        /// <summary>
        /// Code 1 maps to Simples Nacional, 2 to Simples Nacional with excess gross revenue, and
        /// any other code, 0 included, to the normal regime.
        /// </summary>
        public EnmRegimeTributario getRegime_Tributario(int regime_tributario)
        {
            switch (regime_tributario)
            {
                case 1:
                    return EnmRegimeTributario.SIMPLES_NACIONAL;
                case 2:
                    return EnmRegimeTributario.SIMPLES_NACIONAL_EXCESSO_RECEITA_BRUTA;
                default:
                    return EnmRegimeTributario.REGIME_NORMAL;
            }
        }

        public override bool Save(Draberix.Sql_Assistant.enmCrud tp)
        {
            base.sa.Clear();
            base.sa.Table = "CDEMPRESAS";
            base.sa.AddField("RAZAOSOCIAL", Tab.RAZAOSOCIAL);
            base.sa.AddField("FANTASIA", Tab.FANTASIA);
            base.sa.AddField("IE", Tab.IE);
            base.sa.AddField("IM", Tab.IM);
            base.sa.AddField("TELEFONE", Tab.TELEFONE);
            base.sa.AddField("FAX", Tab.FAX);
            base.sa.AddField("CNPJ", Tab.CNPJ);
            // A new account password is encrypted with Criptografy.Crypto before saving; an empty
            // value or the mask leaves the column out of the command.
            if (Tab.SENHA != "" && Tab.SENHA != "******")
            {
                base.sa.AddField("SENHA", Draberix.Security.Criptografy.Crypto(Tab.SENHA));
            }

            base.sa.AddField("DBNAME", Tab.DBNAME);

            base.sa.AddField("ENDERECO", Tab.ENDERECO);
            base.sa.AddField("NRCASA", Tab.NRCASA);
            base.sa.AddField("COMPLEMENTO", Tab.COMPLEMENTO);
            base.sa.AddField("BAIRRO", Tab.BAIRRO);
            base.sa.AddField("CEP", Tab.CEP);
            // Recomputed from the current CNPJ on every save, so changing the CNPJ changes the key
            // used to find the company; for "12.345.678/0001-90" the string encrypted is
            // "12345678000190".
            base.sa.AddField("AUTENTICACAO", Draberix.Security.Criptografy.Crypto(NrCNPJ));
            base.sa.AddField("CAMINHO_CERTIFICADO", Tab.CAMINHO_CERTIFICADO);
            // Follows the same skip rule as SENHA, but this value is added as given, not through
            // Crypto.
            if (Tab.SENHA_CERTIFICADO != "" && Tab.SENHA_CERTIFICADO != "******")
            {
                base.sa.AddField("SENHA_CERTIFICADO", Tab.SENHA_CERTIFICADO);
            }

            base.sa.AddField("IDMUNICIPIO", Tab.IDMUNICIPIO);
            base.sa.AddField("MUNICIPIO", Tab.MUNICIPIO);
            base.sa.AddField("INATIVO", Tab.INATIVO);
            base.sa.AddField("AMBIENTE", (Tab.AMBIENTE == CDEMPRESAS.TipoAmbiente.Producao) ? "P" : "H");
            base.sa.AddField("SMTP_CLIENT", Tab.SMTP_CLIENT);
            base.sa.AddField("SMTP_USER", Tab.SMTP_USER);
            // The SMTP password is skipped when it is empty or equal to the mask.
            if (Tab.SMTP_PASSWD != "" && Tab.SMTP_PASSWD != "******")
            {
                base.sa.AddField("SMTP_PASSWORD", Tab.SMTP_PASSWD);
            }
            
            base.sa.AddField("SMTP_PORT", Tab.SMTP_PORT);
            base.sa.AddField("SMTP_AUTHENTICATION", Tab.SMTP_AUTHENTICATION);
            base.sa.AddField("SMTP_ENABLESSL", Tab.SMTP_ENABLE_SSL);
            base.sa.AddField("REGIME_TRIBUTACAO", (int) Tab.REGIME_TRIBUTACAO);
            base.sa.AddField("VLR_MENSALIDADE", Tab.VLR_MENSALIDADE);
            base.sa.AddField("VLRUN_NOTA_EXCEDENTE", Tab.VLRUN_NOTA_EXCEDENTE);
            base.sa.AddField("QTDE_NOTAS_MENSALIDADE", Tab.QTDE_NOTAS_MENSALIDADE);

            bool Ssim = false;
            // The enmCrud member with value zero inserts and stores the generated IDEMPRESA in
            // Tab; any other value updates the row with Tab's current id.
            if (tp == 0)
            {
                int xId;
                Ssim = base.sa.Insert(out xId, "IDEMPRESA");
                Tab.IDEMPRESA = xId;
            }
            else
                Ssim = base.sa.Update(" where IDEMPRESA = " + Tab.IDEMPRESA.ToString());

            return Ssim;
        }

        /// <summary>
        /// Replaces base.db with a new configuration-database connection without closing the one
        /// given to the constructor, and returns true only when the new one reports Connected.
        /// </summary>
        private bool abreConexao(string autenticacao)
        {
            base.db = GlobalNfe.getDbDraberix();
            if (base.db.Status == Draberix.Database.enmDatabaseStatus.Connected)
            {
                return true;
            }
            return false;
        }

        private void fechaConexao()
        {
            // Closes and disposes only a connection that reports Connected; afterwards db is null,
            // so this object cannot run Open or Save again until a connection is assigned.
            if (base.db.Status == Draberix.Database.enmDatabaseStatus.Connected)
            {
                base.db.Conn.Close();
                base.db.Dispose();
            }

            if (db != null)
                db = null;
        }

        /// <summary>
        /// Returns a new configuracaoEmail left at its initial values when no company matches the
        /// key.
        /// </summary>
        public configuracaoEmail getConfiguracaoEmail(string autenticacao)
        {
            // The result is ignored, so a null connection from getDbDraberix makes the next line
            // throw.
            abreConexao(autenticacao);
            configuracaoEmail cfgEmail = new configuracaoEmail();

            // The key is matched against AUTENTICACAO, the encrypted CNPJ digits written by Save.
            System.Data.DataSet ds_configuracaoEmail = base.db.AsDataset(" SELECT SMTP_CLIENT, SMTP_USER, SMTP_PASSWORD, " +
                                                                                        " SMTP_PORT, SMTP_AUTHENTICATION, SMTP_ENABLESSL FROM CDEMPRESAS WHERE AUTENTICACAO = " + new Draberix.Database.dbUtils(base.db).QuotedStr(autenticacao == null ? "" : autenticacao));

            if (ds_configuracaoEmail != null && ds_configuracaoEmail.Tables != null && ds_configuracaoEmail.Tables.Count > 0
                    && ds_configuracaoEmail.Tables[0].Rows.Count > 0)
            {
                cfgEmail.SMTP_CLIENT = Draberix.Class.ConvertValue.ToString("SMTP_CLIENT", ds_configuracaoEmail);
                cfgEmail.SMTP_USER = Draberix.Class.ConvertValue.ToString("SMTP_USER", ds_configuracaoEmail);
                cfgEmail.SMTP_PASSWD = Draberix.Class.ConvertValue.ToString("SMTP_PASSWORD", ds_configuracaoEmail);
                cfgEmail.SMTP_PORT = Draberix.Class.ConvertValue.ToInt("SMTP_PORT", ds_configuracaoEmail);
                cfgEmail.SMTP_AUTHENTICATION = Draberix.Class.ConvertValue.ToBool("SMTP_AUTHENTICATION", ds_configuracaoEmail);
                cfgEmail.SMTP_ENABLE_SSL = Draberix.Class.ConvertValue.ToBool("SMTP_ENABLESSL", ds_configuracaoEmail);
            }

            fechaConexao();
            return cfgEmail;
        }

    }
}
