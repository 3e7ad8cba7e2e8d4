/*
 * Shows a single watch-list window over the ticker table handed in by the caller, bound through a
 * binding source to a read-only grid sorted by ticker. ShowForm builds the one instance on first
 * use and later calls only show it again, while OnClosed clears it so the next call builds a fresh
 * form. The ticker link opens a news page, the change column is colored by sign, and Add or Delete
 * change the table and then write it back through XMLInterface. Refresh asks the stored TickerForm
 * for remote data, and UpdatePortfolio hands in a new table and date while the window is open.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using System.Diagnostics;

namespace Ticker
{
    /// <summary>
    /// Set it up as a singleton so only one instance gets shown at a time.
    /// </summary>
    public partial class PortfolioForm : Form
    {
        private static PortfolioForm instance = null;
        /// <summary>
        /// Set once, when the instance is built, and used only by the Refresh button.
        /// </summary>
        private static TickerForm tf = null;
        /// <summary>
        /// The empty table is replaced by the caller's table in the constructor, and this is the
        /// table that add and delete change and save.
        /// </summary>
        TickerDataSet.TickerTableDataTable ttdtNew = new TickerDataSet.TickerTableDataTable();
        private BindingSource bs = new BindingSource();

        private PortfolioForm()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Only calling forms can create an instance of this class.  We are passed their TickerTableDataTable
        /// and bind the grid to it.
        /// </summary>
        public static void ShowForm(TickerDataSet.TickerTableDataTable ttdt, TickerForm tickerForm)
        {
            if (PortfolioForm.instance == null)
            {
                // Both arguments are used only here, so later calls while the window is open
                // ignore the table and form they pass.
                PortfolioForm.instance = new PortfolioForm(ttdt);
                PortfolioForm.tf = tickerForm;
            }
            PortfolioForm.instance.Show();
            PortfolioForm.instance.Activate();
            PortfolioForm.instance.updateDate();
        }

        /// <summary>
        /// We have been told we are closing so null out the instance static member. Allow the event to process normally after that.
        /// </summary>
        protected override void OnClosed(EventArgs e)
        {
            // Clearing the instance makes the next ShowForm build a new form and makes
            // UpdatePortfolio do nothing until then.
            PortfolioForm.instance = null;
            base.OnClosed(e);
        }

        /// <summary>
        /// If we are updating the portfolio, but don't have an instance of the form, just return.  
        /// Otherwise, give the instance the new table and update the date.
        /// </summary>
        public static void UpdatePortfolio(TickerDataSet.TickerTableDataTable ttdt)
        {
            if (PortfolioForm.instance == null) return;
            PortfolioForm.instance.updatePortfolioWithNewInformation(ttdt);
            PortfolioForm.instance.updateDate();
        }

        private PortfolioForm(TickerDataSet.TickerTableDataTable ttdt)
        {
            InitializeComponent();
            // The grid shows the caller's own table through the binding source, so rows added or
            // removed here also change that table.
            ttdtNew = ttdt;
            bs.DataSource = ttdtNew;
            // With automatic columns off, only the five designer columns show, each bound by its
            // DataPropertyName.
            watchFormDataGridView.AutoGenerateColumns = false;
            watchFormDataGridView.DataSource = bs;
            watchFormDataGridView.Sort(tickerDataGridViewLinkColumn, ListSortDirection.Ascending);  // sort by ticker
        }

        private void PortfolioForm_Load(object sender, EventArgs e)
        {
            Rectangle rec = Screen.GetWorkingArea(new Point(0, 0));
            // Puts the window in the bottom-right corner of the working area of the screen holding
            // point (0,0).
            this.SetBounds(rec.Right - this.Width, rec.Bottom - this.Height, this.Width, this.Height);
            this.BringToFront();
         }

        private void updatePortfolioWithNewInformation(TickerDataSet.TickerTableDataTable ttdt)
        {
            // Only the table that add and delete work on and save is replaced here.
            ttdtNew = ttdt;
        }

        private void selectRow(int rowIndex)
        {
            watchFormDataGridView.Rows[rowIndex].Selected = true;
            // Moving the current cell as well makes CurrentRow, which the delete and link code
            // read, follow the selection.
            watchFormDataGridView.CurrentCell = watchFormDataGridView[tickerDataGridViewLinkColumn.Index, rowIndex];
        }

        private void watchFormDataGridView_CellContentClick(object sender, DataGridViewCellEventArgs e)
        {
            if (e.ColumnIndex == tickerDataGridViewLinkColumn.Index && watchFormDataGridView.CurrentRow != null)
            {
                // The ticker is escaped before it is added to the query string.
                Process.Start("http://www.stocknews.example/news/stock.shtml?" + Uri.EscapeDataString(watchFormDataGridView.CurrentRow.Cells[tickerDataGridViewLinkColumn.Index].Value.ToString()));
            }
        }

        private void watchFormDataGridView_CellFormatting(object sender, DataGridViewCellFormattingEventArgs e)
        {
            try
            {
                // Only the change column is colored, and a zero change keeps the default colors.
                if (watchFormDataGridView.Columns[e.ColumnIndex].Name.CompareTo("changePriceDataGridViewTextBoxColumn") == 0 && e.Value != null)
                {
                    if (Convert.ToDouble(e.Value) < 0)
                    {
                        // Setting the selection color too keeps the sign visible while the row is
                        // selected.
                        e.CellStyle.ForeColor = Color.Red;
                        e.CellStyle.SelectionForeColor = Color.Red;
                    }
                    else if (Convert.ToDouble(e.Value) > 0)
                    {
                        e.CellStyle.ForeColor = Color.Green;
                        e.CellStyle.SelectionForeColor = Color.Green;
                    }
                }
            }
            catch (Exception)
            {
            }
        }

        private void deleteFromListButton_Click_1(object sender, EventArgs e)
        {
            removeTickerFromList();
        }

        private void tickerTextBox_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Return)
            {
                // Marking the key handled stops Return from going on to the text box.
                e.Handled = true;
                addTickerToList();
            }
        }

        private void addToListButton_Click(object sender, EventArgs e)
        {
            addTickerToList();
        }


        private void addTickerToList()
        {
            if (tickerTextBox.Text.Length > 0)
            {
                string ticker = tickerTextBox.Text;
                bool invalidInput = false;

                // The whole ticker must be letters or digits, so "AB-C" is rejected at the dash.
                // The text box already upper-cases input and allows at most 20 characters.
                for (int i = 0; i < ticker.Length; i++)
                {
                    if (!char.IsLetterOrDigit(ticker, i))
                    {
                        invalidInput = true;
                        break;
                    }
                }
                if (!invalidInput)
                {
                    if (ttdtNew.FindByTicker(ticker) == null) // not already there so add it
                    {
                        TickerDataSet.TickerTableRow ttr = ttdtNew.NewTickerTableRow();
                        ttr.Ticker = ticker;
                        // The row is added only if the remote lookup fills it, but the table is
                        // written either way.
                        if (XMLInterface.GetRemoteTickerInformation(ttr))
                        {
                            ttdtNew.AddTickerTableRow(ttr);
                        }
                        XMLInterface.WriteLocalTickerXMLFile(ttdtNew);
                    }
                    else
                    {
                        MessageBox.Show(String.Format("{0} is already in your portfolio.", ticker),
                            "Already Exists", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    }
                    // When the lookup failed, Find returns -1, so nothing is selected and the text
                    // is kept for another try. A ticker that was already listed is selected and
                    // the box is cleared.
                    int itemIndex = bs.Find("Ticker", ticker);
                    if (itemIndex != -1)
                    {
                        selectRow(itemIndex);
                        tickerTextBox.Text = "";
                    }
                }
                else
                {
                    MessageBox.Show("Your ticker should only contain letters or numbers.",
                    "Invalid Entry", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                }
                tickerTextBox.Focus();
            }
        }

        private void removeTickerFromList()
        {
            if (watchFormDataGridView.CurrentRow != null)
            {
                // Removing the row's item through the binding source removes it from the table
                // behind it, so the write that follows saves the list without it.
                bs.Remove(watchFormDataGridView.CurrentRow.DataBoundItem);
                // The file is rewritten after each removal.
                XMLInterface.WriteLocalTickerXMLFile(ttdtNew);
                if (watchFormDataGridView.SelectedRows.Count == 0)
                {
                    // Users cannot add rows, so the grid has no blank new row and Rows.Count - 1
                    // is the last ticker. When the list is empty this is -1 and nothing is
                    // selected.
                    int rowCount = watchFormDataGridView.Rows.Count - 1;
                    if (rowCount >= 0)
                    {
                        selectRow(rowCount);
                    }
                }
            }
        }

        /// <summary>
        /// Find the last update date and time and display it in the dateLabel.
        /// </summary>
        private void updateDate()
        {
            // The time comes from TickerForm's static LastUpdated and is shown as a short date and
            // a short time.
            instance.dateLabel.Text = TickerForm.LastUpdated.ToShortDateString() + " " + TickerForm.LastUpdated.ToShortTimeString();
        }

        private void refreshButton_Click(object sender, EventArgs e)
        {
            // Fetching is left to the TickerForm given to the first ShowForm call.
            tf.GetRemoteData();
        }
    }
}
