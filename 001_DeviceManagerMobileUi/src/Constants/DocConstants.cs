/*
 * Holds four static lists of ExpanderItem entries whose DetailTitle texts come from the language
 * resources, for documentation screens that bind to them. Every field is initialized once, when
 * the class is first used, so each title is looked up a single time and then kept as it is. The
 * keys DocDetail_01 to DocDetail_13 are spread over the lists in order.
 */
using System.Collections.ObjectModel;
using DeviceManagerMobileUi.MarkupExtension;
using DeviceManagerMobileUi.ViewModel.Documentations.Custom;

namespace DeviceManagerMobileUi.Constants
{
    class DocConstants
    {
        /// <summary>
        /// The constructor does nothing; all content is static and can be reached without an
        /// instance.
        /// </summary>
        public DocConstants()
        {

        }

        /// <summary>
        /// Five entries, keys 01 to 05. This collection is public, static and mutable, so it is
        /// shared: an item added or removed here shows in every view bound to it.
        /// </summary>
        public static ObservableCollection<ExpanderItem> nfcList = new ObservableCollection<ExpanderItem>()
            {
                new ExpanderItem()
                {
                    DetailTitle = TranslateExtension.GetLangRessource("DocDetail_01")
                },
                new ExpanderItem()
                {
                    DetailTitle = TranslateExtension.GetLangRessource("DocDetail_02")
                },
                new ExpanderItem()
                {
                    DetailTitle = TranslateExtension.GetLangRessource("DocDetail_03")
                },
                new ExpanderItem()
                {
                    DetailTitle = TranslateExtension.GetLangRessource("DocDetail_04")
                },
                new ExpanderItem()
                {
                    DetailTitle = TranslateExtension.GetLangRessource("DocDetail_05")
                },
        };
        /// <summary>
        /// Two entries, keys 06 and 07.
        /// </summary>
        public static ObservableCollection<ExpanderItem> confDataloggerList = new ObservableCollection<ExpanderItem>()
        {
            new ExpanderItem()
            {
                DetailTitle = TranslateExtension.GetLangRessource("DocDetail_06")
            },
            new ExpanderItem()
            {
                DetailTitle = TranslateExtension.GetLangRessource("DocDetail_07")
            },
        };
        /// <summary>
        /// Two entries, keys 08 and 09.
        /// </summary>
        public static ObservableCollection<ExpanderItem> useBleList = new ObservableCollection<ExpanderItem>()
        {
            new ExpanderItem()
            {
                DetailTitle = TranslateExtension.GetLangRessource("DocDetail_08")
            },
            new ExpanderItem()
            {
                DetailTitle = TranslateExtension.GetLangRessource("DocDetail_09")
            },
        };
        /// <summary>
        /// Four entries, keys 10 to 13.
        /// </summary>
        public static ObservableCollection<ExpanderItem> useDataloggerList = new ObservableCollection<ExpanderItem>()
        {
            new ExpanderItem()
            {
                DetailTitle = TranslateExtension.GetLangRessource("DocDetail_10")
            },
            new ExpanderItem()
            {
                DetailTitle = TranslateExtension.GetLangRessource("DocDetail_11")
            },
            new ExpanderItem()
            {
                DetailTitle = TranslateExtension.GetLangRessource("DocDetail_12")
            },
            new ExpanderItem()
            {
                DetailTitle = TranslateExtension.GetLangRessource("DocDetail_13")
            },
        };
    }
}
