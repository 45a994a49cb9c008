/*
 * Tab control that collects named pages in a public list through FillAba; the pages stay hidden
 * until montaAbas adds every collected page to the control.
 */
using System.Collections.Generic;
using System.Windows.Forms;

namespace Draberix.Controls
{
    public class StatisticsPanel : TabControl
    {
       public List<StatisticsPanelPage>  paginas = new List<StatisticsPanelPage>();
       
       public StatisticsPanel()
       {

       }

       public void FillAba(string nomeAba) {
           // Name and tab caption both take the given name.
           StatisticsPanelPage s = new StatisticsPanelPage();

           s.Name = nomeAba;
           s.Text = nomeAba;
           paginas.Add(s);

       }

       public void montaAbas() { 
       
           for (int i = 0; i < paginas.Count; i++ ) { 
             this.Controls.Add(paginas[i]);
           }
       }

    }
}
