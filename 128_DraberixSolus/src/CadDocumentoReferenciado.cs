/*
 * Lets the user pick, from a search dialog, a note for another note to reference, and copies the
 * chosen row into a CamposDocReferenciado. Pesquisar runs one query over incoming notes (NFENTRADA
 * with supplier) and issued notes (NFFAT with client), filtered by the counterparty's CNPJ or CPF.
 * On confirmation it fills the caller's object through the ref parameter. CamposDocReferenciado
 * holds the reference fields plus flags, and its Assign copies every field from one instance to
 * another.
 */
using Draberix.Class;
using System;
using System.Windows.Forms;
using Draberix.Controls;
using Draberix.Forms;
using Draberix.Models;
using Draberix.Resources;
using Draberix.Serialization;
using Draberix.Solus.Param;
using Draberix.Solus.Enums;

namespace Draberix.Solus
{
    public class CadDocumentoReferenciado
    {
        /// <summary>
        /// CNPJCPF must be digits only, because the stored CNPJ and CPF have '.', '-' and '/'
        /// removed before the comparison. A table value "12.345.678/0001-90" matches the argument
        /// "12345678000190", but an argument that keeps its punctuation matches nothing. dr.IDNOTA
        /// keeps the current note out of the list, and that same number is excluded from both
        /// halves of the query.
        /// </summary>
        public static void Pesquisar(String CNPJCPF, ref CamposDocReferenciado dr)
        {
            AdvancedQuery v_Sel = new AdvancedQuery(ucDocumentoReferenciado.db, "Documento Referenciado", "Documento Referenciado");
            v_Sel.AddColumn("Código", "IDENF", 60);
            v_Sel.AddColumn("Tipo de Documento", "TPDOC", 150);
            v_Sel.AddColumn("Cód. Nota", "CODNOTA", 80);
            v_Sel.AddColumn("Emitente/Destinatário", "RAZAOSOCIAL", 240);
            v_Sel.AddColumn("Data", "DTEMISSAO", 80);
            v_Sel.AddColumn("Valor", "TOTNOTA", 70);

            // Under UNION ALL the result columns take their names from the first SELECT, so
            // issued-note rows also come back as IDENF and TOTNOTA. That is why the grid columns
            // and RetornaCampo("TOTNOTA") work for both halves, while the literal TPDOC records
            // which table a row came from.
            v_Sel.Sql = "SELECT IDENF, 'Entrada de nota' AS TPDOC, E.CODNOTA, F.RAZAOSOCIAL, E.DTEMISSAO, E.TOTNOTA " +
                        "FROM NFENTRADA E INNER JOIN CDFORNECEDOR F ON E.CODFORN = F.CODFORN " +
                        "WHERE (REPLACE(REPLACE(REPLACE(F.CNPJ,'.',''),'-',''),'/','') = " + ucDocumentoReferenciado.dbU.QuotedStr(CNPJCPF) +
                        " OR REPLACE(REPLACE(F.CPF,'.',''),'-','') = " + ucDocumentoReferenciado.dbU.QuotedStr(CNPJCPF) + ") AND IDENF <> " + dr.IDNOTA.ToString() +
                        " UNION ALL " +
                        "SELECT IDNFFAT, 'Emissão de nota' AS TPDOC, F.CODNOTA, C.RAZAOSOCIAL, F.DTEMISSAO, F.TOTVLRNOTA " +
                        "FROM NFFAT F INNER JOIN CDCLIENTES C ON F.CODCLI = C.CODCLI " +
                        "WHERE (REPLACE(REPLACE(REPLACE(F.CLI_CNPJ,'.',''),'-',''),'/','') = " + ucDocumentoReferenciado.dbU.QuotedStr(CNPJCPF) + " OR REPLACE(REPLACE(F.CLI_CPF,'.',''),'-','') = " +
                        ucDocumentoReferenciado.dbU.QuotedStr(CNPJCPF) + ") AND IDNFFAT <> " + dr.IDNOTA.ToString();
            v_Sel.Text = "Documentos referenciados";
            // If the dialog is cancelled, dr keeps all its previous values.
            if (v_Sel.Confirmed())
            {
                dr.IDDOCREF = v_Sel.ID.ToInt();
                dr.TIPODOCREF = v_Sel.RetornaCampo("TPDOC");
                dr.codNotaRef = v_Sel.RetornaCampo("CODNOTA");
                dr.razaoSocial = v_Sel.RetornaCampo("RAZAOSOCIAL");
                // RetornaCampo's result is also assigned straight to string fields above, so the
                // date and the total go through ConvertValue to become typed values.
                dr.dtEmissao = ConvertValue.ToDateTime(v_Sel.RetornaCampo("DTEMISSAO"));
                dr.vlrTotal = ConvertValue.ToDecimal(v_Sel.RetornaCampo("TOTNOTA"));
            }
        }
    }

    public class CamposDocReferenciado
    {
        public bool houveIteracao;
        public string codNotaRef;
        public string CHAVEACESSO;
        public string razaoSocial;
        public DateTime dtEmissao;
        public decimal vlrTotal;
        public Int32 IDDOCREFERENCIADO;
        public string TIPODOC;
        public Int32 IDNOTA;
        public string TIPODOCREF;
        public Int32 IDDOCREF;
        public DateTime DTALTER;
        public Int32 CODUSER;
        public bool excluir = false;

        /// <summary>
        /// Copies all fourteen fields from oldObj into newObj, with strings shared by reference.
        /// The instance Assign is called on is neither read nor changed. A field added to the class
        /// must also be added here, or copies made this way will silently drop it.
        /// </summary>
        public void Assign(CamposDocReferenciado oldObj, CamposDocReferenciado newObj)
        {
            newObj.codNotaRef = oldObj.codNotaRef;
            newObj.CODUSER = oldObj.CODUSER;
            newObj.DTALTER = oldObj.DTALTER;
            newObj.dtEmissao = oldObj.dtEmissao;
            newObj.excluir = oldObj.excluir;
            newObj.IDDOCREF = oldObj.IDDOCREF;
            newObj.IDDOCREFERENCIADO = oldObj.IDDOCREFERENCIADO;
            newObj.IDNOTA = oldObj.IDNOTA;
            newObj.houveIteracao = oldObj.houveIteracao;
            newObj.razaoSocial = oldObj.razaoSocial;
            newObj.TIPODOC = oldObj.TIPODOC;
            newObj.TIPODOCREF = oldObj.TIPODOCREF;
            newObj.vlrTotal = oldObj.vlrTotal;
            newObj.CHAVEACESSO = oldObj.CHAVEACESSO;
        }

    }
}
