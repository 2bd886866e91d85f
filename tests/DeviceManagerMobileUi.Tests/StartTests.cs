/*
 * Checks the home screen of a phone session per culture: name, a three-part version and tile
 * captions in English, captions in French.
 */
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
                // Accepts any version such as v3.0.0, a v and three dot-separated digit groups.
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
    }
}
