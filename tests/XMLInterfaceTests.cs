/*
 * Tests XMLInterface in a work folder of each test's own. Portfolio rows and settings written
 * through the Write methods are read back into a fresh TickerDataSet. Hand-written settings files
 * check how GetWebProxy builds its proxy. The settings that are read land in XMLInterface's static
 * properties, so each read replaces the one before.
 */
using System.IO;
using System.Net;
using Xunit;

namespace Ticker.Tests
{
    [Collection("stub server")]
    public class XMLInterfaceTests : InWorkFolder
    {
        /// <summary>
        /// Writes settings.lanlenor in the current folder with only the given fields, so any
        /// element left out shows what GetWebProxy does without it.
        /// </summary>
        private static void Settings(string fields)
        {
            File.WriteAllText("settings.lanlenor", "<TickerDataSet><SettingsTable>" + fields + "</SettingsTable></TickerDataSet>");
        }

        [Fact]
        public void PortfolioAndSettingsFilesAreWrittenAndReadBack()
        {
            // Reading when no portfolio file exists leaves one behind, as the next assert checks.
            TickerDataSet tds = XMLInterface.ReadLocalTickerXMLFile(new TickerDataSet());
            Assert.True(File.Exists("portfolio.lanlenor"));
            // The values are given in the order previous close, open, current, change, the same
            // order they are compared in below.
            tds.TickerTable.AddTickerTableRow("IBM", 1.5f, 2.25f, 3f, 1.5f);
            Assert.True(XMLInterface.WriteLocalTickerXMLFile(tds.TickerTable));

            TickerDataSet.TickerTableRow row = XMLInterface.ReadLocalTickerXMLFile(new TickerDataSet()).TickerTable.FindByTicker("IBM");
            Assert.Equal(new[] { 1.5f, 2.25f, 3f, 1.5f }, new[] { row.PreviousClosePrice, row.OpenPrice, row.CurrentPrice, row.ChangePrice });

            tds.SettingsTable.AddSettingsTableRow("user", "secret", "", "proxyhost", 3128, "True", "False");
            Assert.True(XMLInterface.WriteSettingsXMLFile(tds.SettingsTable));
            XMLInterface.ReadSettingsXMLFile(new TickerDataSet());
            // The values were read into a new data set, so they can only be checked through
            // XMLInterface's static properties.
            Assert.Equal("proxyhost:3128 user True False", XMLInterface.ProxyServer + ":" + XMLInterface.ProxyPort + " " + XMLInterface.ProxyUserName + " " + XMLInterface.UseProxy + " " + XMLInterface.UseCredentials);
        }

        [Fact]
        public void ProxyIsBuiltFromTheSettings()
        {
            Settings("<ProxyServer>localhost</ProxyServer><ProxyPort>3128</ProxyPort><UseProxy>False</UseProxy>");
            // With UseProxy False there is no proxy, even though a server is named.
            Assert.Null(XMLInterface.GetWebProxy());

            // Port 0 gives an address with no port, and UseCredentials False gives the default
            // credentials.
            Settings("<ProxyServer>localhost</ProxyServer><ProxyPort>0</ProxyPort><UseProxy>True</UseProxy><UseCredentials>False</UseCredentials>");
            WebProxy proxy = XMLInterface.GetWebProxy();
            Assert.Equal("http://localhost/", proxy.Address.ToString());
            Assert.Same(CredentialCache.DefaultCredentials, proxy.Credentials);

            Settings("<Username>user</Username><Password>secret</Password><ProxyServer>localhost</ProxyServer><ProxyPort>3128</ProxyPort><UseProxy>True</UseProxy><UseCredentials>True</UseCredentials>");
            NetworkCredential credential = (NetworkCredential)XMLInterface.GetWebProxy().Credentials;
            // With no Domain element the domain is empty, hence the trailing space.
            Assert.Equal("user secret ", credential.UserName + " " + credential.Password + " " + credential.Domain);

            Settings("<Username>user</Username><Password>secret</Password><Domain>office</Domain><ProxyServer>localhost</ProxyServer><ProxyPort>3128</ProxyPort><UseProxy>True</UseProxy><UseCredentials>True</UseCredentials>");
            proxy = XMLInterface.GetWebProxy();
            credential = (NetworkCredential)proxy.Credentials;
            // A nonzero port appears in the address, and a Domain element is passed on to the
            // credential.
            Assert.Equal("http://localhost:3128/ user secret office", proxy.Address + " " + credential.UserName + " " + credential.Password + " " + credential.Domain);
        }
    }
}
