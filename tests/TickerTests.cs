using System;
using System.Collections.Generic;
using System.Drawing;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using Xunit;

namespace Ticker.Tests
{
    [Collection("stub server")]
    public class TickerTests : InWorkFolder
    {
        private readonly StubServer server;
        private TickerForm tickerForm;

        /// <summary>
        /// xUnit builds a new instance for each test, so quotes and portfolio start the same every
        /// time. MSFT is listed before AAPL, so the grid's order comes from sorting.
        /// </summary>
        public TickerTests(StubServer server)
        {
            this.server = server;
            // IBM's three prices are equal, so its change is 0.
            server.Quotes("AAPL,189.50,190.10,192.25\nMSFT,410.00,409.25,405.75\nIBM,172.30,172.30,172.30\n");
            File.WriteAllText("portfolio.lanlenor", "<TickerDataSet><TickerTable><Ticker>MSFT</Ticker></TickerTable><TickerTable><Ticker>AAPL</Ticker></TickerTable></TickerDataSet>");
        }

        public override void Dispose()
        {
            // Forms left open would make the Single() lookups in the next test fail.
            foreach (Form form in Application.OpenForms.Cast<Form>().ToArray())
                form.Close();
            base.Dispose();
        }

        private static T Control<T>(Form form, string name) where T : Control
        {
            // Searches child controls too. Exactly one control must have the name.
            return (T)form.Controls.Find(name, true).Single();
        }

        /// <summary>
        /// Runs action, answering OK to every message box it shows; returns their texts.
        /// </summary>
        private static List<string> Messages(Action action)
        {
            return MessageBoxes.Answer(DialogResult.OK, action);
        }

        /// <summary>
        /// Starts the ticker as Program.Main does.
        /// </summary>
        private void Start()
        {
            Assert.Empty(Messages(() =>
            {
                tickerForm = new TickerForm();
                tickerForm.Show();
            }));
        }

        private PortfolioForm OpenPortfolio()
        {
            Control<Button>(tickerForm, "portfolioButton").PerformClick();
            // Single: only one portfolio window may be open.
            return Application.OpenForms.OfType<PortfolioForm>().Single();
        }

        private static List<string> Add(PortfolioForm portfolio, string ticker)
        {
            Control<TextBox>(portfolio, "tickerTextBox").Text = ticker;
            return Messages(() => Control<Button>(portfolio, "addToListButton").PerformClick());
        }

        private static string[] Tickers(PortfolioForm portfolio)
        {
            return Control<DataGridView>(portfolio, "watchFormDataGridView").Rows.Cast<DataGridViewRow>().Select(row => row.Cells[0].Value.ToString()).ToArray();
        }

        [Fact]
        public void StartFetchesEverySymbolInBulkShowsAndSavesThem()
        {
            Start();

            string shown = Control<Label>(tickerForm, "tickerLabel").Text;
            // C2 follows the current culture, so the expected text is built the same way. The
            // change is 192.25 − 189.50 = +2.75, and for MSFT 405.75 − 410.00 = −4.25.
            Assert.Contains("AAPL " + 192.25.ToString("C2") + " +2.75", shown);
            Assert.Contains("MSFT " + 405.75.ToString("C2") + " -4.25", shown);
            string saved = File.ReadAllText("portfolio.lanlenor");
            Assert.Contains("<CurrentPrice>192.25</CurrentPrice>", saved);
            Assert.Contains("<CurrentPrice>405.75</CurrentPrice>", saved);
            string settings = File.ReadAllText("settings.lanlenor");
            // No settings file was written here, so these are the values written when none exists.
            Assert.Contains("<UseProxy>False</UseProxy>", settings);
            Assert.Contains("<ProxyPort>80</ProxyPort>", settings);
        }

        [Fact]
        public void PortfolioThatCannotBeReadIsKept()
        {
            // The closing tag is missing, so the file is not well-formed XML. It must reach .bak
            // unchanged.
            File.WriteAllText("portfolio.lanlenor", "<TickerDataSet><TickerTable><Ticker>MSFT</Ticker></TickerTable>");

            Assert.StartsWith("Your portfolio could not be read", Messages(() => new TickerForm().Show()).Single());
            Assert.Equal("<TickerDataSet><TickerTable><Ticker>MSFT</Ticker></TickerTable>", File.ReadAllText("portfolio.lanlenor.bak"));
        }

        [Fact]
        public void QuotesAreReadTheSameUnderACommaLocale()
        {
            CultureInfo culture = Thread.CurrentThread.CurrentCulture;
            // de-DE writes decimals with a comma. The served quotes use points and must still give
            // 192.25, saved with a point.
            Thread.CurrentThread.CurrentCulture = new CultureInfo("de-DE");
            try
            {
                Start();
                Add(OpenPortfolio(), "IBM");
            }
            finally
            {
                // Restored in finally so later tests on this thread keep the original culture.
                Thread.CurrentThread.CurrentCulture = culture;
            }

            string saved = File.ReadAllText("portfolio.lanlenor");
            Assert.Contains("<CurrentPrice>192.25</CurrentPrice>", saved);
            Assert.Contains("<PreviousClosePrice>172.3</PreviousClosePrice>", saved);
        }

        [Fact]
        public void PortfolioWindowIsSortedColouredAndPlacedBottomRight()
        {
            Start();
            PortfolioForm portfolio = OpenPortfolio();

            Assert.Equal(new[] { "AAPL", "MSFT" }, Tickers(portfolio));
            DataGridView grid = Control<DataGridView>(portfolio, "watchFormDataGridView");
            Assert.Equal(192.25.ToString("C2"), grid.Rows[0].Cells[3].FormattedValue);
            List<Color> colours = new List<Color>();
            // Reading FormattedValue raises CellFormatting, so the handler collects one colour per
            // read below: green for +2.75, red for −4.25.
            grid.CellFormatting += (sender, e) => colours.Add(e.CellStyle.ForeColor);
            Assert.Equal("2.75", grid.Rows[0].Cells[4].FormattedValue);
            Assert.Equal("-4.25", grid.Rows[1].Cells[4].FormattedValue);
            Assert.Equal(new[] { Color.Green, Color.Red }, colours);
            // The window's bottom-right corner meets the working area of the screen that holds (0,
            // 0).
            Rectangle screen = Screen.GetWorkingArea(new Point(0, 0));
            Assert.Equal(new Point(screen.Right, screen.Bottom), new Point(portfolio.Right, portfolio.Bottom));
            Assert.Equal(TickerForm.LastUpdated.ToShortDateString() + " " + TickerForm.LastUpdated.ToShortTimeString(), Control<Label>(portfolio, "dateLabel").Text);

            // A second click brings back the open window rather than a new one.
            Assert.Same(portfolio, OpenPortfolio());
        }

        [Fact]
        public void AddedSymbolIsLookedUpAloneAndSaved()
        {
            Start();
            PortfolioForm portfolio = OpenPortfolio();

            Assert.Empty(Add(portfolio, "IBM"));

            // Kept sorted, so IBM lands between AAPL and MSFT, and the current row moves to it.
            Assert.Equal(new[] { "AAPL", "IBM", "MSFT" }, Tickers(portfolio));
            Assert.Equal("IBM", Control<DataGridView>(portfolio, "watchFormDataGridView").CurrentRow.Cells[0].Value);
            string saved = File.ReadAllText("portfolio.lanlenor");
            Assert.Contains("<Ticker>IBM</Ticker>", saved);
            // 172.30 is saved as 172.3, without the trailing zero.
            Assert.Contains("<PreviousClosePrice>172.3</PreviousClosePrice>", saved);
        }

        [Fact]
        public void AddRejectsPunctuationKnownAndUnknownSymbols()
        {
            Start();
            PortfolioForm portfolio = OpenPortfolio();

            // Punctuation is rejected before any lookup.
            Assert.Equal(new[] { "Your ticker should only contain letters or numbers." }, Add(portfolio, "IB.M"));
            Assert.Equal(new[] { "AAPL is already in your portfolio." }, Add(portfolio, "AAPL"));
            // A duplicate moves the selection to the row already there.
            Assert.Equal("AAPL", Control<DataGridView>(portfolio, "watchFormDataGridView").CurrentRow.Cells[0].Value);
            // ZZZ is not in the served quotes. The two spaces are part of the text.
            Assert.Equal(new[] { "ZZZ is not a valid symbol.  It was not added to your portfolio." }, Add(portfolio, "ZZZ"));

            Assert.Equal(new[] { "AAPL", "MSFT" }, Tickers(portfolio));
            Assert.DoesNotContain("ZZZ", File.ReadAllText("portfolio.lanlenor"));
        }

        [Fact]
        public void AddWithTheServerDownSaysUpdateFailed()
        {
            Start();
            PortfolioForm portfolio = OpenPortfolio();

            // The server is shared by the collection, so it is started again in finally whatever
            // the outcome.
            server.Stop();
            try
            {
                Assert.StartsWith("Verify that you are connected to the internet", Add(portfolio, "IBM").Single());
            }
            finally
            {
                server.Start();
            }
            Assert.Equal(new[] { "AAPL", "MSFT" }, Tickers(portfolio));
        }

        [Fact]
        public void DeleteRemovesTheSelectedSymbolSavesAndSelectsTheLastRow()
        {
            Start();
            PortfolioForm portfolio = OpenPortfolio();
            Add(portfolio, "IBM");
            DataGridView grid = Control<DataGridView>(portfolio, "watchFormDataGridView");
            // Column 1, row 2. The rows are sorted AAPL, IBM, MSFT, so this selects MSFT.
            grid.CurrentCell = grid[1, 2];

            Messages(() => Control<Button>(portfolio, "deleteFromListButton").PerformClick());

            Assert.Equal(new[] { "AAPL", "IBM" }, Tickers(portfolio));
            // With two rows left, the last row is index 1.
            Assert.Equal(1, grid.CurrentRow.Index);
            Assert.DoesNotContain("MSFT", File.ReadAllText("portfolio.lanlenor"));
        }

        [Fact]
        public void RefreshFetchesNewQuotesForEverySymbol()
        {
            Start();
            PortfolioForm portfolio = OpenPortfolio();
            DateTime started = TickerForm.LastUpdated;
            // MSFT, asked for first, is no longer served: it keeps its price, and AAPL is still updated.
            server.Quotes("AAPL,189.50,190.10,200.00\n");

            Assert.Empty(Messages(() => Control<Button>(portfolio, "refreshButton").PerformClick()));

            DataGridView grid = Control<DataGridView>(portfolio, "watchFormDataGridView");
            // The values are floats. MSFT keeps 405.75, and AAPL's change becomes 200 − 189.50 =
            // +10.50.
            Assert.Equal(new object[] { 200f, 405.75f }, grid.Rows.Cast<DataGridViewRow>().Select(row => row.Cells[3].Value));
            Assert.Contains("AAPL " + 200.ToString("C2") + " +10.50", Control<Label>(tickerForm, "tickerLabel").Text);
            Assert.True(TickerForm.LastUpdated > started);
            Assert.Contains("<CurrentPrice>200</CurrentPrice>", File.ReadAllText("portfolio.lanlenor"));
        }

        [Fact]
        public void FetchesGoThroughTheProxyThatTheSettingsName()
        {
            // The proxy is localhost on the stub server's port, so the stub server itself acts as
            // the proxy.
            File.WriteAllText("settings.lanlenor", "<TickerDataSet><SettingsTable><ProxyServer>localhost</ProxyServer><ProxyPort>" + StubServer.Port + "</ProxyPort><UseProxy>True</UseProxy><UseCredentials>False</UseCredentials></SettingsTable></TickerDataSet>");
            // The runtime sends no request for this machine's own addresses through a proxy: in an
            // AppDomain of its own, the ticker is given a quote address that only the proxy reaches.
            string config = Path.Combine(Folder, "proxied.config");
            // The text must match the config exactly. Otherwise Replace changes nothing and the
            // address stays local.
            File.WriteAllText(config, File.ReadAllText(AppDomain.CurrentDomain.SetupInformation.ConfigurationFile).Replace("http://127.0.0.1:" + StubServer.Port + "/quotes", "http://quotes.test/quotes"));
            AppDomain domain = AppDomain.CreateDomain("proxied", null, new AppDomainSetup { ApplicationBase = AppDomain.CurrentDomain.BaseDirectory, ConfigurationFile = config });
            try
            {
                // A fetch that fails shows a message box: answer it rather than wait.
                domain.SetData("answer", DialogResult.OK);
                // Must run before StartAndClose: statics are per domain, so that domain needs a
                // timer of its own.
                domain.DoCallBack(MessageBoxes.AnswerInThisDomain);
                domain.DoCallBack(StartAndClose);
            }
            finally
            {
                AppDomain.Unload(domain);
            }

            // The current folder is process-wide, so the other domain wrote its portfolio into
            // this test's folder.
            Assert.Contains("<CurrentPrice>192.25</CurrentPrice>", File.ReadAllText("portfolio.lanlenor"));
        }

        private static void StartAndClose()
        {
            // Show is enough to fetch and save the quotes. The form is disposed straight after.
            using (TickerForm tickerForm = new TickerForm())
            {
                tickerForm.Show();
            }
        }
    }
}
