/*
 * Tab page that fills itself with a docked WebBrowser. Setting DataGrid only stores the grid; it
 * is not added to the page.
 */
using System.Windows.Forms;

namespace Draberix.Controls
{
    public class StatisticsPanelPage : TabPage
    {
        DraberixDataGrid dataGrid;

        public DraberixDataGrid DataGrid
        {
            get { return dataGrid; }
            set { dataGrid = value; }
        }

        WebBrowser browser;

        public WebBrowser Browser
        {
            get { return browser; }
            set { browser = value; }
        }

        public StatisticsPanelPage() { 
          browser = new WebBrowser();
          browser.Dock = DockStyle.Fill;
          this.Controls.Add(browser);
        }
    }
}
