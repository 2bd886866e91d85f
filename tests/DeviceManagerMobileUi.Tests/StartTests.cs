using Xunit;

namespace DeviceManagerMobileUi.Tests
{
    public class StartTests
    {
        [Fact]
        public void HomeShowsNameVersionAndTilesInEnglish()
        {
            using (var session = new PhoneSession("en-US"))
            {
                Assert.Contains("Device Manager Mobile", session.Home);
                Assert.Matches(@"v\d+\.\d+\.\d+", session.Home);
                Assert.Contains("Local data", session.Home);
                Assert.Contains("About", session.Home);
            }
        }

        [Fact]
        public void HomeTakesTheFrenchTextsOnAFrenchPhone()
        {
            using (var session = new PhoneSession("fr-FR"))
            {
                Assert.Contains("Données locales", session.Home);
                Assert.Contains("A Propos", session.Home);
            }
        }

        [Fact]
        public void LocalFilesListsAndOpensAnExportedFile()
        {
            using (var session = new PhoneSession())
            {
                var folder = session.Files;
                System.IO.Directory.CreateDirectory(folder);
                System.IO.File.WriteAllText(System.IO.Path.Combine(folder, "Export_T1.csv"), "Day;Time;Value");
                Assert.Contains("Export_T1.csv", session.Run("tap Local data"));
                Assert.Contains("Day;Time;Value", session.Run("tap Export_T1.csv"));
            }
        }
    }
}
