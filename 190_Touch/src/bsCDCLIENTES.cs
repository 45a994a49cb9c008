/*
 * Loads and saves a single CDCLIENTES row through the record held in Tab. Open queries the table
 * by CODCLI and, when a row comes back, copies each column into Tab by name with a converter
 * matching the property type. Save rebuilds the SQL assistant's field list from Tab and either
 * inserts a new row or updates the one whose CODCLI matches Tab. The usual flow is Open, change
 * Tab, then Save with an update mode, or fill Tab and Save with enmCrud.Insert.
 */
using Draberix.Class;
using Draberix.Database;
using Draberix.Sql_Assistant;

public class bsCDCLIENTES : mdlCrud
{
    /// <summary>
    /// Created with the record's starting values, so a Save before any Open writes empty strings,
    /// zeros and this record's construction time.
    /// </summary>
    private CDCLIENTES _Tab = new CDCLIENTES();
    /// <summary>
    /// Does no work of its own beyond passing the connection and the assistant to mdlCrud.
    /// </summary>
    public bsCDCLIENTES(DatabaseConnection adb, SqlAssistant asa) : base(adb, asa)
    {
    }

    /// <summary>
    /// Setting Tab replaces the held record with the caller's object, so both then share one
    /// instance; Assign instead copies values into the record already held.
    /// </summary>
    public CDCLIENTES Tab { get => _Tab; set => _Tab = value; }
    /// <summary>
    /// The query is built by interpolating id, so id 42 gives " Select * from CDCLIENTES where
    /// CODCLI = 42". Because id is an int, it can only contribute digits and a leading minus sign.
    /// </summary>
    public override void Open(int id)
    {
        var ds = db.AsDataset($" Select * from CDCLIENTES where CODCLI = {id}");

        // With no table or no row, Tab is left exactly as it was. Opening id 7 after id 5 when 7
        // does not exist keeps id 5's values, and Open returns nothing to signal this.
        if (ds.Tables.Count == 0 || ds.Tables[0].Rows.Count == 0)
            return;

        // Each column is fetched by its name with the converter for the property's type, so a
        // column renamed in the table must also be renamed in its string here.
        _Tab.CODCLI = ConvertValue.ToInt("CODCLI", ds);
        _Tab.TIPOCLI = ConvertValue.ToInt("TIPOCLI", ds);
        _Tab.TIPOJURFIS = ConvertValue.ToString("TIPOJURFIS", ds);
        _Tab.RAZAOSOCIAL = ConvertValue.ToString("RAZAOSOCIAL", ds);
        _Tab.FANTASIA = ConvertValue.ToString("FANTASIA", ds);
        _Tab.CNPJ = ConvertValue.ToString("CNPJ", ds);
        _Tab.IE = ConvertValue.ToString("IE", ds);
        _Tab.CPF = ConvertValue.ToString("CPF", ds);
        _Tab.RG = ConvertValue.ToString("RG", ds);
        _Tab.ENDERECO = ConvertValue.ToString("ENDERECO", ds);
        _Tab.COMPLEMENTO = ConvertValue.ToString("COMPLEMENTO", ds);
        _Tab.BAIRRO = ConvertValue.ToString("BAIRRO", ds);
        _Tab.CEP = ConvertValue.ToString("CEP", ds);
        _Tab.CXPOSTAL = ConvertValue.ToString("CXPOSTAL", ds);
        _Tab.CIDADE = ConvertValue.ToString("CIDADE", ds);
        _Tab.ESTADO = ConvertValue.ToString("ESTADO", ds);
        _Tab.EMAIL = ConvertValue.ToString("EMAIL", ds);
        _Tab.WEBSITE = ConvertValue.ToString("WEBSITE", ds);
        _Tab.FONE = ConvertValue.ToString("FONE", ds);
        _Tab.FONE2 = ConvertValue.ToString("FONE2", ds);
        _Tab.CELULAR = ConvertValue.ToString("CELULAR", ds);
        _Tab.FAX = ConvertValue.ToString("FAX", ds);
        _Tab.OBS = ConvertValue.ToString("OBS", ds);
        _Tab.CONTATO = ConvertValue.ToString("CONTATO", ds);
        _Tab.ENDCOBR = ConvertValue.ToString("ENDCOBR", ds);
        _Tab.COMPLCOBR = ConvertValue.ToString("COMPLCOBR", ds);
        _Tab.BAIRROCOBR = ConvertValue.ToString("BAIRROCOBR", ds);
        _Tab.CEPCOBR = ConvertValue.ToString("CEPCOBR", ds);
        _Tab.ESTADOCOBR = ConvertValue.ToString("ESTADOCOBR", ds);
        _Tab.CIDADECOBR = ConvertValue.ToString("CIDADECOBR", ds);
        _Tab.ENDENTRG = ConvertValue.ToString("ENDENTRG", ds);
        _Tab.COMPLENTRG = ConvertValue.ToString("COMPLENTRG", ds);
        _Tab.BAIRROENTRG = ConvertValue.ToString("BAIRROENTRG", ds);
        _Tab.CEPENTRG = ConvertValue.ToString("CEPENTRG", ds);
        _Tab.ESTADOENTRG = ConvertValue.ToString("ESTADOENTRG", ds);
        _Tab.CIDADEENTRG = ConvertValue.ToString("CIDADEENTRG", ds);
        // DateTime columns come in through ToDateTime here but go back out as text in Save.
        _Tab.DTCADAST = ConvertValue.ToDateTime("DTCADAST", ds);
        _Tab.DTALTERACAO = ConvertValue.ToDateTime("DTALTERACAO", ds);
        _Tab.DTNASC = ConvertValue.ToDateTime("DTNASC", ds);
        _Tab.RENDA = ConvertValue.ToDecimal("RENDA", ds);
        _Tab.CARGO = ConvertValue.ToString("CARGO", ds);
        _Tab.EMPRESA = ConvertValue.ToString("EMPRESA", ds);
        _Tab.FONEEMPR = ConvertValue.ToString("FONEEMPR", ds);
        _Tab.PERMITEBARRAR = ConvertValue.ToString("PERMITEBARRAR", ds);
        _Tab.DIAVCTOFATCARD = ConvertValue.ToDecimal("DIAVCTOFATCARD", ds);
        _Tab.BLOQCARTAO = ConvertValue.ToString("BLOQCARTAO", ds);
        _Tab.MOTBLOQCARD = ConvertValue.ToString("MOTBLOQCARD", ds);
        _Tab.BLOQCLI = ConvertValue.ToString("BLOQCLI", ds);
        _Tab.MOTBLOQCLI = ConvertValue.ToString("MOTBLOQCLI", ds);
        _Tab.NRCARTAO = ConvertValue.ToString("NRCARTAO", ds);
        _Tab.LIMITECRED = ConvertValue.ToDecimal("LIMITECRED", ds);
        _Tab.SALDO = ConvertValue.ToDecimal("SALDO", ds);
        _Tab.CENTROCUSTO = ConvertValue.ToString("CENTROCUSTO", ds);
        _Tab.CLIAUTORIZADO1 = ConvertValue.ToDecimal("CLIAUTORIZADO1", ds);
        _Tab.CLIAUTORIZADO2 = ConvertValue.ToDecimal("CLIAUTORIZADO2", ds);
        _Tab.INATIVO = ConvertValue.ToString("INATIVO", ds);
        _Tab.DTALTER = ConvertValue.ToDateTime("DTALTER", ds);
        _Tab.HRALTER = ConvertValue.ToDateTime("HRALTER", ds);
        _Tab.IDSERVER = ConvertValue.ToInt("IDSERVER", ds);
        _Tab.ENVIADO = ConvertValue.ToString("ENVIADO", ds);
        _Tab.DATAVALCARD = ConvertValue.ToString("DATAVALCARD", ds);
        _Tab.SENHA = ConvertValue.ToString("SENHA", ds);
        _Tab.USAPDA = ConvertValue.ToString("USAPDA", ds);
    }
    /// <summary>
    /// Copies the values of the other object's record into this object's own Tab rather than
    /// sharing it, so the two business objects stay independent. A null bs, or a null Tab on either
    /// side, throws.
    /// </summary>
    public void Assign(bsCDCLIENTES bs)
    {
        _Tab.Assign(bs.Tab);
    }
    /// <summary>
    /// Returns whatever the assistant's Insert or Update returns. Any tp other than enmCrud.Insert
    /// takes the update path.
    /// </summary>
    public override bool Save(enmCrud tp)
    {
        // The assistant is cleared and given its table before any field is added, so the field
        // list is built afresh for this call.
        sa.Clear();
        sa.Table = "CDCLIENTES";
        // CODCLI is not added; its value reaches the database only through the update where clause
        // below.
        sa.AddField("TIPOCLI", _Tab.TIPOCLI);
        sa.AddField("TIPOJURFIS", _Tab.TIPOJURFIS);
        sa.AddField("RAZAOSOCIAL", _Tab.RAZAOSOCIAL);
        sa.AddField("FANTASIA", _Tab.FANTASIA);
        sa.AddField("CNPJ", _Tab.CNPJ);
        sa.AddField("IE", _Tab.IE);
        sa.AddField("CPF", _Tab.CPF);
        sa.AddField("RG", _Tab.RG);
        sa.AddField("ENDERECO", _Tab.ENDERECO);
        sa.AddField("COMPLEMENTO", _Tab.COMPLEMENTO);
        sa.AddField("BAIRRO", _Tab.BAIRRO);
        sa.AddField("CEP", _Tab.CEP);
        sa.AddField("CXPOSTAL", _Tab.CXPOSTAL);
        sa.AddField("CIDADE", _Tab.CIDADE);
        sa.AddField("ESTADO", _Tab.ESTADO);
        sa.AddField("EMAIL", _Tab.EMAIL);
        sa.AddField("WEBSITE", _Tab.WEBSITE);
        sa.AddField("FONE", _Tab.FONE);
        sa.AddField("FONE2", _Tab.FONE2);
        sa.AddField("CELULAR", _Tab.CELULAR);
        sa.AddField("FAX", _Tab.FAX);
        sa.AddField("OBS", _Tab.OBS);
        sa.AddField("CONTATO", _Tab.CONTATO);
        sa.AddField("ENDCOBR", _Tab.ENDCOBR);
        sa.AddField("COMPLCOBR", _Tab.COMPLCOBR);
        sa.AddField("BAIRROCOBR", _Tab.BAIRROCOBR);
        sa.AddField("CEPCOBR", _Tab.CEPCOBR);
        sa.AddField("ESTADOCOBR", _Tab.ESTADOCOBR);
        sa.AddField("CIDADECOBR", _Tab.CIDADECOBR);
        sa.AddField("ENDENTRG", _Tab.ENDENTRG);
        sa.AddField("COMPLENTRG", _Tab.COMPLENTRG);
        sa.AddField("BAIRROENTRG", _Tab.BAIRROENTRG);
        sa.AddField("CEPENTRG", _Tab.CEPENTRG);
        sa.AddField("ESTADOENTRG", _Tab.ESTADOENTRG);
        sa.AddField("CIDADEENTRG", _Tab.CIDADEENTRG);
        // DateTime values are sent as ToString() text, whose format follows the current thread
        // culture rather than a fixed pattern.
        sa.AddField("DTCADAST", _Tab.DTCADAST.ToString());
        sa.AddField("DTALTERACAO", _Tab.DTALTERACAO.ToString());
        sa.AddField("DTNASC", _Tab.DTNASC.ToString());
        sa.AddField("RENDA", _Tab.RENDA);
        sa.AddField("CARGO", _Tab.CARGO);
        sa.AddField("EMPRESA", _Tab.EMPRESA);
        sa.AddField("FONEEMPR", _Tab.FONEEMPR);
        sa.AddField("PERMITEBARRAR", _Tab.PERMITEBARRAR);
        sa.AddField("DIAVCTOFATCARD", _Tab.DIAVCTOFATCARD);
        sa.AddField("BLOQCARTAO", _Tab.BLOQCARTAO);
        sa.AddField("MOTBLOQCARD", _Tab.MOTBLOQCARD);
        sa.AddField("BLOQCLI", _Tab.BLOQCLI);
        sa.AddField("MOTBLOQCLI", _Tab.MOTBLOQCLI);
        sa.AddField("NRCARTAO", _Tab.NRCARTAO);
        sa.AddField("LIMITECRED", _Tab.LIMITECRED);
        sa.AddField("SALDO", _Tab.SALDO);
        sa.AddField("CENTROCUSTO", _Tab.CENTROCUSTO);
        sa.AddField("CLIAUTORIZADO1", _Tab.CLIAUTORIZADO1);
        sa.AddField("CLIAUTORIZADO2", _Tab.CLIAUTORIZADO2);
        sa.AddField("INATIVO", _Tab.INATIVO);
        sa.AddField("DTALTER", _Tab.DTALTER.ToString());
        sa.AddField("HRALTER", _Tab.HRALTER.ToString());
        sa.AddField("IDSERVER", _Tab.IDSERVER);
        sa.AddField("ENVIADO", _Tab.ENVIADO);
        sa.AddField("DATAVALCARD", _Tab.DATAVALCARD);
        sa.AddField("SENHA", _Tab.SENHA);
        sa.AddField("USAPDA", _Tab.USAPDA);

        // Insert is given the key column name, CODCLI, along with the fields; Tab's own CODCLI
        // value is not used on this path.
        if (tp == enmCrud.Insert)
            return sa.Insert("CODCLI");

        // Update targets the row whose CODCLI equals Tab.CODCLI, so a value of 42 gives " where
        // CODCLI = 42", and the starting value 0 targets a row with key 0.
        return sa.Update($" where CODCLI = {_Tab.CODCLI}");
    }
}
