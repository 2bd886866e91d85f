/*
 * Reads and writes configuration text on MIFARE Ultralight-family tags as the NFC reader-mode
 * callback, and reports each step to the Xamarin.Forms app through MessagingCenter. readState
 * picks the mode. A read collects bytes from page 8 until a 0xFE byte. A write uses jsonOutput,
 * set by a "TagWrite" message, or erases the tag when that text is empty. Text writes put a length
 * header at page 4, then four characters per page from page 8, padding the last page with 0xFE and
 * moving to sector 1 near the end of sector 0. Write attempts finish by restoring read mode and
 * sending TagWriteOk or TagWriteNok.
 */
using Android.App;
using Android.Content;
using Android.Nfc;
using Android.Nfc.Tech;
using Android.OS;
using Android.Widget;
using DeviceManagerMobileUi.Ela;
using Java.IO;
using Java.Util;
using NfcUtility;
using Plugin.CurrentActivity;
using System;
using System.Linq;
using System.Text;
using System.Threading.Tasks;
using Xamarin.Forms;
using static Android.Nfc.NdefRecord;
using Activity = Android.App.Activity;

namespace DeviceManagerMobileUi.Droid.Nfc
{
    internal class NfcUtility : Java.Lang.Object, NfcAdapter.IReaderCallback
    {
        WeakReference<AccountCallback> mAccountCallback;
        /// <summary>
        /// The write methods take the tag from this field rather than from a parameter, so
        /// OnTagDiscovered must store the tag before sendEraseTag or writeAll runs.
        /// </summary>
        private Tag mifareTag;
        #region public attributes
        /// <summary>
        /// Holds the last read result in read mode and the text to write in write mode. An empty
        /// string selects erase.
        /// </summary>
        public string jsonOutput { get; set; }

        /// <summary>
        /// The pending write text cut at each "...r/json" marker.
        /// </summary>
        public string[] jsonParse;
        #endregion
        #region public methods

        /// <summary>
        /// TagWrite switches to write mode and stores the text, WriteCancel returns to read mode,
        /// and NewIntent sends a tag delivered another way into the same handler that reader mode
        /// uses.
        /// </summary>
        public void EventTagWriteRequest()
        {

            // MessagingCenter delivers a message only when the sender type given to Send matches
            // the type given to Subscribe, so every Send in this class also casts to App.
            Xamarin.Forms.MessagingCenter.Subscribe<App, string>((App)Xamarin.Forms.Application.Current, "TagWrite", (sender, arg) =>
            {
                readState = false;
                jsonOutput = arg;
                // For example, "abc...r/jsondef" gives ["abc", "def"]; text without the marker
                // gives a single element.
                jsonParse = jsonOutput.Split("...r/json", StringSplitOptions.None);
            });
            Xamarin.Forms.MessagingCenter.Subscribe<App, string>((App)Xamarin.Forms.Application.Current, "WriteCancel", (sender, arg) =>
            {
                readState = true;
            });
            Xamarin.Forms.MessagingCenter.Subscribe<App, Tag>((App)Xamarin.Forms.Application.Current, "NewIntent", (sender, arg) =>
            {
                OnTagDiscovered(arg);
            });
    }
        #endregion

        /// <summary>
        /// True means read mode and is the starting state. It is false from a TagWrite message
        /// until a write or erase finishes or a WriteCancel arrives.
        /// </summary>
        private bool readState = true;

        public NfcUtility(WeakReference<AccountCallback> accountCallback)
        {
            mAccountCallback = accountCallback;
        }

        /// <summary>
        /// In write mode, an empty jsonOutput means erase, and anything else is written as the new
        /// configuration. Writing uses the tag passed in here, kept in mifareTag as a read does.
        /// </summary>
        public void OnTagDiscovered(Tag tag)
        {
            if (readState)
            {
                // Sent before readTag's 800 ms wait. readTag later sends TagReadOk or TagReadNok.
                Xamarin.Forms.MessagingCenter.Send((App)Xamarin.Forms.Application.Current, "TagIsReading", string.Empty);
                jsonOutput = readTag(tag);
                mifareTag = tag;
            }
            else
            {
                Xamarin.Forms.MessagingCenter.Send((App)Xamarin.Forms.Application.Current, "TagIsWriting", string.Empty);
                mifareTag = tag;
                if (jsonOutput == string.Empty)
                {
                    sendEraseTag();
                }
                else
                {
                    writeAll(jsonOutput);
                }
            }
        }

        /// <summary>
        /// Builds the text one byte per character. The result is also returned after a failure,
        /// holding whatever was read before the error.
        /// </summary>
        private string readTag(Tag tag)
        {
            Task.Delay(800).Wait();
            // MifareUltralight.Get returns null for a tag without that technology. Connect then
            // throws, the catch handles it, and the null-conditional Close avoids a second error.
            var mifare = MifareUltralight.Get(tag);
            string fullNdefDataMessage = "";

            int initialStart = QUUPPA_SKIP_ADDR;
            try
            {
                mifare.Connect();

                // ReadPages returns four pages (16 bytes) per call, so j advances by four pages: j
                // = 0 reads pages 8 to 11, and j = 4 reads pages 12 to 15.
                for (int j = 0; j < SECTOR_MAX_SIZE_WLE_V101 - initialStart; j = j + PAGE_SIZE)
                {
                    byte[] payload = mifare.ReadPages(initialStart + j);
                    foreach (byte b in payload)
                    {
                        // 0xFE marks the end of the text and is not included in the result.
                        if (b == END_LINE_BYTE)
                        {
                            mifare.Close();

                            Xamarin.Forms.MessagingCenter.Send((App)Xamarin.Forms.Application.Current, "TagReadOk", fullNdefDataMessage);
                            return fullNdefDataMessage;
                        }

                        // Encoding.ASCII turns any byte above 0x7F into '?'.
                        fullNdefDataMessage += System.Text.Encoding.ASCII.GetString(new byte[] { b });
                    }


                    // Near the end of sector 0 (j >= 223 - 8 - 3 = 212), reading switches to
                    // sector 1, once. Setting j = -PAGE_SIZE makes the next pass read page 0 after
                    // the loop adds PAGE_SIZE.
                    if (initialStart != 0 && j >= SECTOR_MAX_SIZE_WLE_V101 - initialStart - 3)
                    {
                        selectSector(mifare, 1);
                        j = -PAGE_SIZE;
                        // With initialStart at 0, the loop bound becomes j < 223, so sector 1 is
                        // read at j = 0, 4, …, 220, and the switch condition cannot fire again.
                        initialStart = 0;
                    }


                }
                // Reached when no 0xFE byte was found; the whole text collected is still reported
                // as TagReadOk.
                mifare.Close();

                Xamarin.Forms.MessagingCenter.Send((App)Xamarin.Forms.Application.Current, "TagReadOk", fullNdefDataMessage);
                return fullNdefDataMessage;
            }
            catch (Exception)
            {
                mifare?.Close();

                // jsonOutput still receives the partial text, while the UI gets TagReadNok.
                Xamarin.Forms.MessagingCenter.Send((App)Xamarin.Forms.Application.Current, "TagReadNok", string.Empty);
                return fullNdefDataMessage;
            }



        }

        private void sendEraseTag()
        {
            int initialStart = QUUPPA_SKIP_ADDR;

            var mifare = MifareUltralight.Get(mifareTag);
            try
            {
                mifare.Connect();
                // The same four-byte pattern is written to every page.
                byte[] erase = { 0x14, 0x14, 0x14, 0x14 };
                // i runs over 0..214, which is 215 pages: pages 8 to 222. Sector 1 is never
                // selected, so only sector 0 is overwritten.
                for (int i = 0; i <= 214; i++)
                {
                    mifare.WritePage(i + initialStart, erase);
                }
                mifare.Close();
                readState = true;
                Xamarin.Forms.MessagingCenter.Send((App)Xamarin.Forms.Application.Current, "TagWriteOk", string.Empty);
            }
            catch (Exception)
            {
                mifare?.Close();
                readState = true;
                Xamarin.Forms.MessagingCenter.Send((App)Xamarin.Forms.Application.Current, "TagWriteNok", string.Empty);
            }
        }

        /// <summary>
        /// Picks one of three layouts. For text containing "json" with isWleNfc, it writes two
        /// records with a second header between them. For isBle1k, it writes one inline-framed
        /// block. Otherwise it writes a single header and then the text. Any exception, including a
        /// missing "...r/json" marker in the first two layouts, ends in TagWriteNok.
        /// </summary>
        public void writeAll(string message)
        {
            int initialStart = getAddrSkipped(message);
            var mifare = MifareUltralight.Get(mifareTag);

            var nbCara = message.Length;


            int j = 0;
            int sectorUpped = 0;
            int isWle = 0;
            string json_record1 = string.Empty;
            string json_record = string.Empty;
            try
            {
                mifare.Connect();

                // If writeConfigWle returns 0 because nothing precedes the marker, isWle stays 0
                // and the loop below writes the message as plain text.
                if (message.Contains("json")
                && (TagsFactory.getInstance().isWleNfc()))
                {
                    
                    isWle = writeConfigWle(mifare, message);
                   

                    string[] records = message.Split("...r/json", StringSplitOptions.None);
                    json_record1 = records[0];
                    json_record = records[1];
                }
                else
                if (TagsFactory.getInstance().isBle1k())
                {
                    // This branch writes only in sector 0 through writeTag and returns before the
                    // shared loop.
                    string[] records = message.Split("...r/json", StringSplitOptions.None);
                    json_record1 = records[0];
                    json_record = records[1];
                    
                    string mTag = IntToHexString(message.Length, 4) + "722F";

                    // The header length counts the whole message, marker included, plus 12. For
                    // example, a 100-character message gives "03FF0070", which is the bytes 03 FF
                    // 00 70.
                    var configByte = NfcUtility.StringToByteArray("03FF" + IntToHexString((message.Length + 12), 4));
                    var configAddrByte = NfcUtility.StringToByteArray(mTag);
                    if (mifare.IsConnected)
                    {
                        mifare.WritePage(NDEF_PAGE, configByte);

                    }
                    string payloadSize = "R\u0006" + ConvertHex(IntToHexString(json_record.Length, 2));

                    string finalMessage = json_record1 + payloadSize + "r/json" + json_record;



                    writeTag(mifare, finalMessage);
                    mifare.Close();
                    readState = true;
                    Xamarin.Forms.MessagingCenter.Send((App)Xamarin.Forms.Application.Current, "TagWriteOk", string.Empty);
                    return; // pour sortir du writeAll, on ne pass pas en secteur 1 ! 
                }
                else
                    writeConfig(mifare, nbCara);
              


                // k runs to nbCara / 4 inclusive, so the last pass always holds fewer than four
                // characters and gets at least one 0xFE pad; that is the byte readTag stops on.
                // For example, with 8 characters, k = 2 writes FE FE FE FE, and with 10
                // characters, k = 2 writes the last two characters plus FE FE.
                for (int k = 0; k <= nbCara / PAGE_SIZE; k++)
                {
                    string encodedTag = "";
                    if (message.Substring(k * PAGE_SIZE).Length < PAGE_SIZE)
                    {
                        encodedTag = message.Substring(k * PAGE_SIZE);
                    }
                    else
                    {
                        encodedTag = message.Substring(k * PAGE_SIZE, PAGE_SIZE);
                    }
                    // Each character becomes its own code as a byte, and a character above 255
                    // throws, which fails the write.
                    byte[] encodedTagBytes = HexStringToByteArray(encodedTag);
                    ByteArrayOutputStream output = new ByteArrayOutputStream();
                    output.Write(encodedTagBytes);

                    while (output.Size() < PAGE_SIZE)
                    {
                        output.Write(END_LINE_BYTE);
                        encodedTagBytes = output.ToByteArray();
                    }
                  
                   
                        if (mifare.IsConnected)
                        {
                            // With initialStart 8, k up to 215 fills pages 8 to 223. From k = 216,
                            // pages go to sector 1 starting at page 0, counted by j.
                            if (k + initialStart > SECTOR_MAX_SIZE_WLE_V101)
                            {

                                // Selection is tried until it returns true once; after that,
                                // sectorUpped stops further attempts.
                                if (sectorUpped == 0 && selectSector(mifare, 1)) // ensure one sector up 
                                {
                                    sectorUpped = 1;
                                }
                                mifare.WritePage(j, encodedTagBytes);
                                j++;
                            }
                            else
                            {
                                if (isWle == 0)
                                {
                                    mifare.WritePage(k + initialStart, encodedTagBytes);
                                }
                                else
                                {
                                    if (TagsFactory.getInstance().isWleNfc()){
                                        // When the first record's pages are done, the second
                                        // record's header is written at this page. The loop then
                                        // restarts with k = -1 on "/json" + second record, from
                                        // the next page. Setting isWle to 10000 keeps this branch
                                        // active without writing the header again.
                                        if (k >= isWle / PAGE_SIZE)
                                        {
                                            // Example: the first record is 10 characters, so isWle
                                            // / 4 = 2. k = 0 and 1 write pages 8 and 9; at k = 2
                                            // the header goes to page 10, and the next pass writes
                                            // "/jso" at page 11.
                                            writeSecondConfigWle(mifare, k + initialStart, json_record);
                                            message = "/json" + json_record;
                                            isWle = 10000;
                                            nbCara = message.Length;                               
                                            initialStart = k + initialStart + 1;
                                            k = -1;
                                        }
                                        else
                                        {
                                            mifare.WritePage(k + initialStart, encodedTagBytes);
                                        }
                                    }
                                    else {
                                        // This test uses > where the branch above uses >=, so the
                                        // header lands one page later.
                                        if (k > json_record1.Length / PAGE_SIZE)
                                        {

                                            writeSecondConfigWle(mifare, k + initialStart, json_record);
                                            message = "/json" + json_record;
                                            isWle = 10000;
                                            nbCara = message.Length;
                                            initialStart = k + initialStart + 1;
                                            k = -1;
                                        }
                                        else
                                        {
                                            mifare.WritePage(k + initialStart, encodedTagBytes);
                                        }
                                    }
                              
                                }
                                



                            }
                    }
                    


                }

                mifare.Close();
                readState = true;

                Xamarin.Forms.MessagingCenter.Send((App)Xamarin.Forms.Application.Current, "TagWriteOk", string.Empty);
            }
            catch (Exception)
            {
                mifare?.Close();
                readState = true;
                Xamarin.Forms.MessagingCenter.Send((App)Xamarin.Forms.Application.Current, "TagWriteNok", string.Empty);

            }
        }

        /// <summary>
        /// Writes the text from page 8, four characters per page with 0xFE padding, without
        /// selecting another sector. It writes nothing when the tag is not connected.
        /// </summary>
        private void writeTag(MifareUltralight tag, string message)
        {
            var initialStart = getAddrSkipped(message);
            for (int k = 0; k <= message.Length / PAGE_SIZE; k++)
            {
                string encodedTag = string.Empty;
                if (message.Substring(k * PAGE_SIZE).Length < PAGE_SIZE)
                {
                    encodedTag = message.Substring(k * PAGE_SIZE);
                }
                else
                {
                    encodedTag = message.Substring(k * PAGE_SIZE, PAGE_SIZE);
                }
                byte[] encodedTagBytes = HexStringToByteArray(encodedTag);
                ByteArrayOutputStream output = new ByteArrayOutputStream();
                output.Write(encodedTagBytes);

                while (output.Size() < PAGE_SIZE)
                {
                    output.Write(END_LINE_BYTE);
                    encodedTagBytes = output.ToByteArray();
                }

                if (tag.IsConnected)
                {

                    tag.WritePage(k + initialStart, encodedTagBytes);

                }


            }
        }

        /// <summary>
        /// Writes the TLV header page with a length of nbCara + 12. On failure it closes the tag
        /// and rethrows, so the caller reports the write as failed.
        /// </summary>
        public void writeConfig(MifareUltralight tag, int nbCara)
        {
            try

            {
                var configByte = NfcUtility.StringToByteArray("03FF" + IntToHexString((nbCara + 12), 4));
                if (tag.IsConnected)
                {
                    tag.WritePage(NDEF_PAGE, configByte);
                }
            }
            catch (Exception)
            {

                tag.Close();
                throw;
            }
        }

        /// <summary>
        /// Writes a header whose length is both records plus 26 and returns the first record's
        /// length, which writeAll uses to place the second record's header. Example: records of 10
        /// and 40 characters give 76, which is "03FF004C". Text with no marker throws
        /// IndexOutOfRangeException after the tag is closed.
        /// </summary>
        private int writeConfigWle(MifareUltralight tag, string message)
        {
           
            try
            {
                string[] splittedMessage = message.Split("...r/json", StringSplitOptions.None);
                var configByte = NfcUtility.StringToByteArray("03FF" + IntToHexString((splittedMessage[0].Length + splittedMessage[1].Length + 26), 4));
                if (tag.IsConnected)
                {
                    tag.WritePage(NDEF_PAGE, configByte);
                }
                return splittedMessage[0].Length;
            }
            catch (Exception)
            {
                tag.Close();
                throw;
            }
        }

        private void writeSecondConfigWle(MifareUltralight tag, int currentAddr, string secondRecord)
        {
            try
            {               
                string payloadSize = "5206" + IntToHexString(secondRecord.Length, 2) + "72";
                var configByte = NfcUtility.StringToByteArray(payloadSize);
                if (tag.IsConnected)
                {
                    tag.WritePage(currentAddr, configByte);
                }
            }
            catch (Exception)
            {
                tag.Close();
                throw;
            }
        }

        /// <summary>
        /// Parses each pair of hex digits into one byte: "03FF0070" gives {0x03, 0xFF, 0x00, 0x70}.
        /// Odd-length or non-hex input throws.
        /// </summary>
        public static byte[] StringToByteArray(string hex)
        {
            return Enumerable.Range(0, hex.Length)
                             .Where(x => x % 2 == 0)
                             .Select(x => Convert.ToByte(hex.Substring(x, 2), 16))
                             .ToArray();
        }

        /// <summary>
        /// After len-- the array keeps its original size, and len becomes the last index. Nibbles
        /// are filled from the most significant end, and bits above len * 4 are dropped. Example: n
        /// = 112, len = 4 gives i = 3 → 0, i = 2 → 0, i = 1 → 7, i = 0 → 0, which is "0070".
        /// </summary>
        private static string IntToHexString(int n, int len)
        {
            char[] buff = new char[len--];
            for (int i = len; i >= 0; --i)
            {
                byte b = (byte)((n >> 4 * i) & 0xF);
                buff[len - i] = ByteToHexChar(b);
            }
            return new string(buff);
        }

        /// <summary>
        /// Maps 0 to 9 to '0' to '9' and 10 to 15 to 'A' to 'F'.
        /// </summary>
        private static char ByteToHexChar(byte b)
        {
            if (b < 0 || b > 0xf)
            {
                throw new Exception("IntToHexChar: input out of range for Hex value");
            }
            if (b >= 0xA)
            {
                return (char)(b + 'A' - 0xA);
            }
            return (char)(b + '0');
        }

        /// <summary>
        /// Sends two frames. A null reply to the first throws TagLostException, which the outer
        /// catch turns into false. A one-byte reply with bits 0x08 and 0x02 both clear gives false
        /// at either step. Any exception during the second frame, including the TagLostException
        /// thrown for a null reply, reaches the inner catch and gives true.
        /// </summary>
        public bool selectSector(MifareUltralight tag, int sector)
        {
            try
            {

                byte[] Sector_SELECT = { 0xC2, 0xFF };
                byte[] Sector_SELECTOR = { (byte)sector, 0x00, 0x00, 0x00 };
                var response = tag.Transceive(Sector_SELECT);
                if (response == null)
                {
                    throw new TagLostException();
                }
                else if (response.Length == 1 && ((response[0] & 0x0A) == 0))
                {
                    // Sector_SELECTed failed
                    return false;
                }
                else
                {
                    try
                    {
                        var response2 = tag.Transceive(Sector_SELECTOR);
                        if (response2 == null)
                        {
                            throw new TagLostException();
                        }
                        else if (response2.Length == 1 && ((response2[0] & 0x0A) == 0))
                        {
                            // Sector_SELECTor failed
                            return false;
                        }
                        return true;
                    }
                    catch (Exception)
                    {
                        return true;
                    }
                }
            }
            catch (Exception)
            {
                //  unable to connect with sector 1 

                return false;
            }
        }


        /// <summary>
        /// Each character becomes one byte equal to its code: "AB" gives {0x41, 0x42}. A character
        /// above 255 throws OverflowException.
        /// </summary>
        private static byte[] HexStringToByteArray(String s)
        {
            byte[] b = new byte[s.Length];
            for (int i = 0; i < s.Length; i++)
            {
                b[i] = Convert.ToByte(s[i]);
            }
            return b;
        }

        public static string ConvertHex(String hexString)
        {
            try
            {
                string ascii = string.Empty;

                for (int i = 0; i < hexString.Length; i += 2)
                {
                    String hs = hexString.Substring(i, 2);
                    char decval = Convert.ToChar(Convert.ToUInt32(hs, 16));
                    ascii += decval;

                }

                return ascii;
            }
            catch (Exception)
            {

            }

            return string.Empty;
        }

        /// <summary>
        /// Ignores the message and returns 8 in every case.
        /// </summary>
        private int getAddrSkipped(String message)
        {
            return QUUPPA_SKIP_ADDR;
        }

        /// <summary>
        /// The upper bound of a read pass, and the page after which writes move to sector 1.
        /// </summary>
        private static int SECTOR_MAX_SIZE_WLE_V101 = 223;
        private static int WLE_V101_PAGE_SKIPPED = 215;
        private static int ADDR_BEGIN_JSON_VALUES = 213;
        /// <summary>
        /// Both the read terminator and the padding for a partly filled last page.
        /// </summary>
        private static byte END_LINE_BYTE = 0xFE;
        /// <summary>
        /// Serves both as bytes per page when slicing text and as the page step between ReadPages
        /// calls.
        /// </summary>
        private static int PAGE_SIZE = 4;
        private static int PAYLOAD_PAGE = 6;
        /// <summary>
        /// The page that receives each length header.
        /// </summary>
        private static int NDEF_PAGE = 4;
        /// <summary>
        /// The first page that holds text on read, write and erase.
        /// </summary>
        private static int QUUPPA_SKIP_ADDR = 8;
        private static string JSON = "json";
    }
}

namespace NfcUtility
{
    /// <summary>
    /// Implemented by NfcController, which hands itself to NfcUtility through a WeakReference.
    /// </summary>
    public interface AccountCallback
    {
        void OnMessageRecieved(string account);
    }
}
