using System;
using System.Windows.Forms;

namespace Ticker
{
    /// <summary>
    /// The main window: shows each symbol of the portfolio with its current price and change.
    /// </summary>
    public partial class TickerForm : Form
    {
        private static DateTime lastUpdated = DateTime.MinValue;
        private TickerDataSet tds = new TickerDataSet();

        public static DateTime LastUpdated
        {
            get
            {
                return lastUpdated;
            }
        }

        public TickerForm()
        {
            InitializeComponent();
        }

        private void TickerForm_Load(object sender, EventArgs e)
        {
            XMLInterface.ReadSettingsXMLFile(tds);
            XMLInterface.ReadLocalTickerXMLFile(tds);
            GetRemoteData();
        }

        /// <summary>
        /// Fetch and save the portfolio's quotes, show them and hand the table on to the Portfolio window.
        /// </summary>
        public void GetRemoteData()
        {
            XMLInterface.WriteRemoteXMLFile(tds.TickerTable);
            lastUpdated = DateTime.Now;
            showPrices();
            PortfolioForm.UpdatePortfolio(tds.TickerTable);
        }

        private void showPrices()
        {
            String prices = "";
            foreach (TickerDataSet.TickerTableRow tr in tds.TickerTable.Select("", "Ticker"))
            {
                prices += String.Format("{0} {1:C2} {2:+0.00;-0.00;0.00}   ", tr.Ticker, tr["CurrentPrice"], tr["ChangePrice"]);
            }
            tickerLabel.Text = prices;
        }

        private void portfolioButton_Click(object sender, EventArgs e)
        {
            PortfolioForm.ShowForm(tds.TickerTable, this);
        }
    }
}
