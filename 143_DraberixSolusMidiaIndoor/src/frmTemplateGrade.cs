/*
 * Lists the models of cad_grade_modelo from the global connection when the form loads. Each change
 * of selection records the chosen id in IDModelo and shows the matching picture from the
 * resources. The caller reads IDModelo and SelectedTemplate after OK closes the dialog.
 */
using System;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using Draberix.Class;

namespace Draberix.Solus.MidiaIndoor
{
    /// <summary>
    /// Chooses the layout model (cad_grade_modelo) of a grid: IDModelo is the chosen model and
    /// SelectedTemplate shows its picture (Resources modelo_zonaN).
    /// </summary>
    public class frmTemplateGrade : Form
    {
        ListBox lstModelos = new ListBox();
        Button btnOk = new Button();
        public PictureBox SelectedTemplate = new PictureBox();
        public int IDModelo { get; set; }

        public frmTemplateGrade()
        {
            Text = "Modelo de Grade";
            ClientSize = new Size(520, 300);
            StartPosition = FormStartPosition.CenterParent;
            lstModelos.SetBounds(8, 8, 200, 250);
            SelectedTemplate.SetBounds(216, 8, 296, 250);
            SelectedTemplate.SizeMode = PictureBoxSizeMode.Zoom;
            SelectedTemplate.BorderStyle = BorderStyle.FixedSingle;
            btnOk.SetBounds(432, 266, 80, 26);
            btnOk.Text = "OK";
            btnOk.DialogResult = DialogResult.OK;
            AcceptButton = btnOk;
            Controls.AddRange(new Control[] { lstModelos, SelectedTemplate, btnOk });
            lstModelos.DisplayMember = "nome";
            lstModelos.ValueMember = "id_cad_grade_modelo";
            lstModelos.SelectedIndexChanged += (s, e) => SelectImage(ConvertValue.ToInt(lstModelos.SelectedValue));
            Load += (s, e) =>
            {
                DataSet ds = Global.db.AsDataset("select id_cad_grade_modelo, nome from cad_grade_modelo order by id_cad_grade_modelo");
                // An empty result leaves the list unbound, so IDModelo keeps its default of 0
                // unless SelectImage is called.
                if (ds.Tables.Count > 0) lstModelos.DataSource = ds.Tables[0];
            };
        }

        public void SelectImage(int idModelo)
        {
            IDModelo = idModelo;
            // The resource name is built from the id, e.g. id 3 looks up modelo_zona3. A missing
            // resource, or one that is not an image, gives null, which clears the picture while
            // IDModelo still takes the id.
            SelectedTemplate.Image = Properties.Resources.ResourceManager.GetObject("modelo_zona" + idModelo) as Image;
        }
    }
}
