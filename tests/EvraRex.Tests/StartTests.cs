/*
 * Checks that the main window takes its language from IdePreferences.xml under the local
 * application data folder. Each case writes that file into a fresh temporary folder and points
 * XDG_DATA_HOME at it. It then opens Form1 and compares the title, the column headers, the context
 * menu and one resource string. Afterwards it restores the variable and the UI culture and deletes
 * the folder.
 */
using System;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using TestAsimp;
using Xunit;

namespace EvraRex.Tests
{
    public class StartTests
    {
        [Theory]
        [InlineData("cs", "Vyhledávání stanic Asimp ", "Typ|IP adresa|MAC adresa|Výrobní číslo|Maska", "Změnit IP adresu...|Test|Konfigurace...")]
        [InlineData("de", "Asimp station finder ", "Type|IP address|MAC address|Serial number|Mask", "Change IP address...|Test|Configuration...")]
        public void MainWindowSpeaksTheLanguageOfTheIdePreferences(string language, string title, string columns, string menu)
        {
            // Mono keeps LocalApplicationData under XDG_DATA_HOME.
            string home = Path.Combine(Path.GetTempPath(), "evrarex-" + Guid.NewGuid().ToString("N"));
            // The file goes to DetStudio/IdePreferences.xml, and it holds only the IdeLanguage
            // element.
            Directory.CreateDirectory(Path.Combine(home, "DetStudio"));
            File.WriteAllText(Path.Combine(home, "DetStudio", "IdePreferences.xml"),
                "<IdePreferences><IdeLanguage>" + language + "</IdeLanguage></IdePreferences>");
            string oldHome = Environment.GetEnvironmentVariable("XDG_DATA_HOME");
            CultureInfo oldCulture = Thread.CurrentThread.CurrentUICulture;
            Environment.SetEnvironmentVariable("XDG_DATA_HOME", home);
            try
            {
                using (Form1 form = new Form1())
                {
                    ListView list = Ui.Get<ListView>(form, "listView1");
                    Assert.StartsWith(title + "1.0", form.Text);
                    Assert.Equal(columns, string.Join("|", list.Columns.Cast<ColumnHeader>().Select(c => c.Text)));
                    Assert.Equal(menu, string.Join("|", list.ContextMenuStrip.Items.Cast<ToolStripItem>().Select(i => i.Text)));
                    // "de" gets the English texts, so the expected string comes from "en" unless
                    // the language is "cs". Strings.Msg_no_net reads the current UI culture, so
                    // the equality shows the window switched it.
                    string expected = Strings.ResourceManager.GetString("Msg_no_net", new CultureInfo(language == "cs" ? "cs" : "en"));
                    Assert.Equal(expected, Strings.Msg_no_net);
                }
            }
            finally
            {
                Environment.SetEnvironmentVariable("XDG_DATA_HOME", oldHome);
                // The UI culture is restored as well, because opening Form1 can leave it changed
                // for later tests.
                Thread.CurrentThread.CurrentUICulture = oldCulture;
                Directory.Delete(home, true);
            }
        }
    }
}
