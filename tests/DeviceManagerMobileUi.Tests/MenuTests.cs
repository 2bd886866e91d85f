/*
 * Checks the app's menu pages through PhoneSession in English: the About page and its links, every
 * burger menu entry, the documentation topics, and the preferences kept across restarts. Icon
 * buttons are tapped by their glyph names, such as "{bars}" and "{star}". The last test runs three
 * sessions on one storage folder, so each session sees what the one before it stored.
 */
using System;
using System.Collections.Generic;
using System.IO;
using DeviceManagerMobileUi.AppManager;
using DeviceManagerMobileUi.ViewModel.Preference;
using Xamarin.Forms;
using Xunit;

namespace DeviceManagerMobileUi.Tests
{
    public class MenuTests
    {
        [Fact]
        public void AboutShowsFeaturesLinksAndCompatibilityAndOpensTheLinks()
        {
            using (var s = new PhoneSession("en-US"))
            {
                var about = s.Run("tap About");
                Assert.Contains("Wrap function enabled", about);
                Assert.Contains("support@devicemanager.example", about);
                // Every compatible firmware group from AppConfiguration appears as "  - key", and
                // each of its versions appears on its own "| version" line.
                foreach (var group in AppConfiguration.getFirmCompatible())
                {
                    Assert.Contains("  - " + group.Key + "\n", about);
                    group.Value.ForEach(version => Assert.Contains("| " + version + "\n", about));
                }
                // Tapping the address and the site prints what was launched: a mailto through the
                // launcher and an https link through the browser.
                var printed = s.Printed("tap support@devicemanager.example", "tap https://devicemanager.example/");
                Assert.Contains("[launcher] mailto:", printed);
                Assert.Contains("[browser] https://", printed);
            }
        }

        [Fact]
        public void BurgerMenuOpensEachOfItsPages()
        {
            using (var s = new PhoneSession("en-US"))
            {
                s.Run("tap Configuration");
                // Maps each menu entry to the page type the screen shows in brackets.
                var entries = new Dictionary<string, string>
                {
                    ["Local data"] = "(FileListPage)", ["Documentation"] = "(DocumentationMainPage)",
                    ["Settings"] = "(PreferencePage)", ["About"] = "(AboutPage)"
                };
                foreach (var entry in entries)
                {
                    // Each entry opens its page with no popup, and back returns to the
                    // Configuration page before the next entry.
                    var page = s.Run("tap {bars}", "tap " + entry.Key);
                    Assert.Contains(entry.Value, page);
                    Assert.DoesNotContain("popup:", page);
                    s.Run("back");
                }
                Assert.Contains("Write a chip", s.Run("tap {bars}", "tap Configuration"));
                // After these taps the navigation stack must hold exactly three pages.
                Assert.Equal(3, Application.Current.MainPage.Navigation.NavigationStack.Count);
                Assert.Contains("BLE filtering active", s.Run("tap {bars}", "tap Scanner"));
                // Leaving the scanner stops its animation loop, which would keep the next session's phone busy.
                s.Run("back");
            }
        }

        [Fact]
        public void DocumentationListsTheTopicsAndOpensOne()
        {
            using (var s = new PhoneSession("en-US"))
            {
                var doc = s.Run("tap Configuration", "tap {bars}", "tap Documentation");
                Assert.Contains("Calibration and saving", doc);
                Assert.Contains("General", doc);
                // A topic lists its entries, and tapping an entry opens the detail page.
                Assert.Contains("For any connection", s.Run("tap Configuration over NFC"));
                Assert.Contains("(DocumentationDetailPage)", s.Run("tap For any connection"));
            }
        }

        [Fact]
        public void PreferencesKeepThePasswordAndFavouritesAcrossARestart()
        {
            // Each session gets this folder, so the preferences written by one session are read by
            // the next.
            var storage = Path.Combine(Path.GetTempPath(), "dmm-test-" + Guid.NewGuid().ToString("N"));
            using (var s = new PhoneSession(storage: storage))
            {
                s.Run("tap Configuration", "tap {bars}", "tap Settings", "type \"BLE password\" s3cret");
                // Set straight on the preference service; the next session still lists it, so it
                // is stored before this session ends.
                Service.Preference.PreferenceService.PreferencesList.SavedList = new List<string> { "P T EN 1", "P RHT 2" };
            }
            using (var s = new PhoneSession(storage: storage))
            {
                var page = s.Run("tap Configuration", "tap {bars}", "tap Settings");
                Assert.Contains("P RHT 2", page);
                // The settings page's view model must hold the password typed in the earlier
                // session.
                var viewModel = (PreferenceViewModel)((NavigationPage)Application.Current.MainPage).CurrentPage.BindingContext;
                Assert.Equal("s3cret", viewModel.TextPwdPreference);
                // The star of a favourite takes it off the saved list.
                s.Run("tap P T EN 1 > {star}");
            }
            using (var s = new PhoneSession(storage: storage))
            {
                // The third session no longer lists the favourite whose star was tapped.
                Assert.DoesNotContain("P T EN 1", s.Run("tap Configuration", "tap {bars}", "tap Settings"));
            }
        }
    }
}
