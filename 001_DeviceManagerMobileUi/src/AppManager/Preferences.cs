using System.Collections.Generic;
using DeviceManagerMobileUi.MarkupExtension;
using Menu = DeviceManagerMobileUi.Model.Menu;

namespace DeviceManagerMobileUi.AppManager
{
    /// <summary>
    /// Entries of the burger menu: MenuList opens the tools (NFC, Bluetooth, local files,
    /// documentation), ConfigList the settings (preferences, about). PictoRoom is a FontAwesome glyph.
    /// </summary>
    public static class Preferences
    {
        public static List<Menu> MenuList = new List<Menu>
        {
            new Menu { PictoRoom = "\uf0c1", NameRoom = "Configuration" },
            new Menu { PictoRoom = "\uf293", NameRoom = "Scanner" },
            new Menu { PictoRoom = "\uf07b", NameRoom = TranslateExtension.GetLangRessource("LocalFileTitle") },
            new Menu { PictoRoom = "\uf02d", NameRoom = "Documentation" }
        };

        public static List<Menu> ConfigList = new List<Menu>
        {
            new Menu { PictoRoom = "\uf013", NameRoom = TranslateExtension.GetLangRessource("TitleSettings") },
            new Menu { PictoRoom = "\uf05a", NameRoom = TranslateExtension.GetLangRessource("TitleAbout") }
        };
    }
}
