/*
 * Checks ConverterNfc: toListInt always yields three parts and fills the missing ones with 0, and
 * toBool is true only for the text "1".
 */
using System.Collections.Generic;
using DeviceManagerMobileUi.Utils;
using Xunit;

namespace DeviceManagerMobileUi.Tests
{
    public class ConverterNfcTests
    {
        [Fact]
        public void ListIntTakesUpToThreePartsAndLeavesZeros()
        {
            Assert.Equal(new List<object> { 1, 2, 3 }, ConverterNfc.toListInt("[1/2/3]"));
            Assert.Equal(new List<object> { 7, 0, 0 }, ConverterNfc.toListInt("[7]"));
        }

        [Fact]
        public void OnlyTheTextOneIsTrue()
        {
            Assert.True(ConverterNfc.toBool("1"));
            // Any other text, even "true", gives false.
            Assert.False(ConverterNfc.toBool("true"));
        }
    }
}
