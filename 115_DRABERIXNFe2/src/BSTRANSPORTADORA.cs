/*
 * Loads and saves the TRANSPORTADORA data of one note, keyed by IDNOTA, through the TRANSPORTADORA
 * object in Tab. Open copies the row selected by IDNOTA into Tab, converting each column to the
 * string, int or decimal type of its property. Save sends the same columns, IDNOTA included, to
 * the sa assistant and then inserts or updates. Open and Save list the columns in the same order,
 * so a column added to the table needs a line in both and in TRANSPORTADORA.Assign.
 */
using System.Linq;
using Draberix.Sql_Assistant;
using Draberix.Database;

namespace DRABERIX.NFe2
{
    public class bsTRANSPORTADORA : mdlCrud
    {
        public bsTRANSPORTADORA(DatabaseConnection adb, SqlAssistant asa) : base(adb, asa)
        {
            // Creating Tab here lets a new instance be opened or saved without assigning Tab
            // first. Its strings start as null because TRANSPORTADORA sets no defaults.
            Tab = new TRANSPORTADORA();
        }

        public DRABERIX.NFe2.TRANSPORTADORA Tab { get; set; }

        public override void Open(int id)
        {
            // The id is the note's IDNOTA. The update below matches on IDNOTA alone, so every row
            // with that IDNOTA is rewritten.
            System.Data.DataSet vDs = this.db.AsDataset(" Select * from TRANSPORTADORA where IDNOTA = " + id.ToString());
            // With no matching row Tab keeps its earlier values, so a reused instance still holds
            // the previous note's data.
            if ((vDs.Tables.Count != 0) && (vDs.Tables[0].Rows.Count != 0))
            {
                this.Tab.IDNOTA = Draberix.Class.ConvertValue.ToInt("IDNOTA", vDs);
this.Tab.RAZAOSOCIAL = Draberix.Class.ConvertValue.ToString("RAZAOSOCIAL", vDs);
this.Tab.FANTASIA = Draberix.Class.ConvertValue.ToString("FANTASIA", vDs);
this.Tab.CNPJ = Draberix.Class.ConvertValue.ToString("CNPJ", vDs);
this.Tab.IE = Draberix.Class.ConvertValue.ToString("IE", vDs);
this.Tab.ENDERECO = Draberix.Class.ConvertValue.ToString("ENDERECO", vDs);
this.Tab.NUMEND = Draberix.Class.ConvertValue.ToString("NUMEND", vDs);
this.Tab.COMPLEMENTO = Draberix.Class.ConvertValue.ToString("COMPLEMENTO", vDs);
this.Tab.BAIRRO = Draberix.Class.ConvertValue.ToString("BAIRRO", vDs);
this.Tab.CEP = Draberix.Class.ConvertValue.ToString("CEP", vDs);
this.Tab.IDMUNICIPIO = Draberix.Class.ConvertValue.ToInt("IDMUNICIPIO", vDs);
this.Tab.MUNICIPIO = Draberix.Class.ConvertValue.ToString("MUNICIPIO", vDs);
this.Tab.MODAL_FRETE = Draberix.Class.ConvertValue.ToString("MODAL_FRETE", vDs);
this.Tab.VLRSERVICO = Draberix.Class.ConvertValue.ToDecimal("VLRSERVICO", vDs);
this.Tab.BASEICMS_RETIDO = Draberix.Class.ConvertValue.ToDecimal("BASEICMS_RETIDO", vDs);
this.Tab.ALIQICMS_RETIDO = Draberix.Class.ConvertValue.ToDecimal("ALIQICMS_RETIDO", vDs);
this.Tab.VLRICMS_RETIDO = Draberix.Class.ConvertValue.ToDecimal("VLRICMS_RETIDO", vDs);
this.Tab.CFOP_RETENCAO = Draberix.Class.ConvertValue.ToInt("CFOP_RETENCAO", vDs);
this.Tab.IDMUNICIPIO_GERADOR = Draberix.Class.ConvertValue.ToInt("IDMUNICIPIO_GERADOR", vDs);
this.Tab.PLACA_VEICULO = Draberix.Class.ConvertValue.ToString("PLACA_VEICULO", vDs);
this.Tab.UF_VEICULO = Draberix.Class.ConvertValue.ToString("UF_VEICULO", vDs);
this.Tab.RNTC_VEICULO = Draberix.Class.ConvertValue.ToString("RNTC_VEICULO", vDs);
this.Tab.QTDE_VOLUMES = Draberix.Class.ConvertValue.ToDecimal("QTDE_VOLUMES", vDs);
this.Tab.ESPECIE_VOLUMES = Draberix.Class.ConvertValue.ToString("ESPECIE_VOLUMES", vDs);
this.Tab.MARCA_VOLUMES = Draberix.Class.ConvertValue.ToString("MARCA_VOLUMES", vDs);
this.Tab.PESOLIQUIDO = Draberix.Class.ConvertValue.ToDecimal("PESOLIQUIDO", vDs);
this.Tab.PESOBRUTO = Draberix.Class.ConvertValue.ToDecimal("PESOBRUTO", vDs);
this.Tab.CPF = Draberix.Class.ConvertValue.ToString("CPF", vDs);
this.Tab.UF = Draberix.Class.ConvertValue.ToString("UF", vDs);
this.Tab.NUM_VOLUMES = Draberix.Class.ConvertValue.ToString("NUM_VOLUMES", vDs);
this.Tab.VAGAO = Draberix.Class.ConvertValue.ToString("VAGAO", vDs);
this.Tab.BALSA = Draberix.Class.ConvertValue.ToString("BALSA", vDs);}
        }

        /// <summary>
        /// Copies values from bs.Tab into the existing Tab instead of taking its reference, so
        /// other holders of this Tab see the new values.
        /// </summary>
        public void Assign(bsTRANSPORTADORA bs)
        {
            this.Tab.Assign(bs.Tab);
        }

        public override bool Save(enmCrud tp)
        {
            // Clear removes fields left on the assistant by an earlier call before this row's
            // columns are added.
            this.sa.Clear();
			this.sa.Table = "TRANSPORTADORA";

			// IDNOTA is both a stored field and the update key, so it must be set before either
			// kind of save.
			this.sa.AddField("IDNOTA", this.Tab.IDNOTA);
			
			this.sa.AddField("RAZAOSOCIAL", this.Tab.RAZAOSOCIAL);
			
			this.sa.AddField("FANTASIA", this.Tab.FANTASIA);
			
			this.sa.AddField("CNPJ", this.Tab.CNPJ);
			
			this.sa.AddField("IE", this.Tab.IE);
			
			this.sa.AddField("ENDERECO", this.Tab.ENDERECO);
			
			this.sa.AddField("NUMEND", this.Tab.NUMEND);
			
			this.sa.AddField("COMPLEMENTO", this.Tab.COMPLEMENTO);
			
			this.sa.AddField("BAIRRO", this.Tab.BAIRRO);
			
			this.sa.AddField("CEP", this.Tab.CEP);
			
			this.sa.AddField("IDMUNICIPIO", this.Tab.IDMUNICIPIO);
			
			this.sa.AddField("MUNICIPIO", this.Tab.MUNICIPIO);
			
			this.sa.AddField("MODAL_FRETE", this.Tab.MODAL_FRETE);
			
			this.sa.AddField("VLRSERVICO", this.Tab.VLRSERVICO);
			
			this.sa.AddField("BASEICMS_RETIDO", this.Tab.BASEICMS_RETIDO);
			
			this.sa.AddField("ALIQICMS_RETIDO", this.Tab.ALIQICMS_RETIDO);
			
			this.sa.AddField("VLRICMS_RETIDO", this.Tab.VLRICMS_RETIDO);
			
			this.sa.AddField("CFOP_RETENCAO", this.Tab.CFOP_RETENCAO);
			
			this.sa.AddField("IDMUNICIPIO_GERADOR", this.Tab.IDMUNICIPIO_GERADOR);
			
			this.sa.AddField("PLACA_VEICULO", this.Tab.PLACA_VEICULO);
			
			this.sa.AddField("UF_VEICULO", this.Tab.UF_VEICULO);
			
			this.sa.AddField("RNTC_VEICULO", this.Tab.RNTC_VEICULO);
			
			this.sa.AddField("QTDE_VOLUMES", this.Tab.QTDE_VOLUMES);
			
			this.sa.AddField("ESPECIE_VOLUMES", this.Tab.ESPECIE_VOLUMES);
			
			this.sa.AddField("MARCA_VOLUMES", this.Tab.MARCA_VOLUMES);
			
			this.sa.AddField("PESOLIQUIDO", this.Tab.PESOLIQUIDO);
			
			this.sa.AddField("PESOBRUTO", this.Tab.PESOBRUTO);
			
			this.sa.AddField("CPF", this.Tab.CPF);
			
			this.sa.AddField("UF", this.Tab.UF);
			
			this.sa.AddField("NUM_VOLUMES", this.Tab.NUM_VOLUMES);
			
			this.sa.AddField("VAGAO", this.Tab.VAGAO);
			
			this.sa.AddField("BALSA", this.Tab.BALSA);
			
			bool vOK = false;

            if (tp == enmCrud.Insert)
            {

				// No key column is named since IDNOTA is supplied in the field list rather than
				// generated.
				vOK = this.sa.Insert();

            }
            else
            {
                // For example, IDNOTA 42 yields the condition " where IDNOTA = 42".
                vOK = this.sa.Update(" where IDNOTA = " + this.Tab.IDNOTA.ToString());
            }

            return vOK;
        }
    }
}
