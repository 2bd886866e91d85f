// Stand-in for Mono.Android's NFC side (the Android host is not available here): NfcAdapter reader mode (foreground
// dispatch does nothing), Tag, MifareUltralight over a page memory of two sectors of 256 pages (NTAG I2C style,
// with the two-step sector-select command), TagLostException. The phone brings a tag into the field with
// NfcAdapter.Field.Present(tag); Tag.FromData/ReadData lay out and read the data area from page 8.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Android.App;
using Android.Content;
using Android.OS;

namespace Android.Nfc
{
    [Flags]
    public enum NfcReaderFlags
    {
        NfcA = 0x1,
        SkipNdefCheck = 0x80
    }

    public class TagLostException : Java.IO.IOException
    {
        public TagLostException() : base("Tag was lost.")
        {
        }
    }

    public class NdefRecord : Java.Lang.Object
    {
    }

    /// <summary>
    /// A tag: its memory, sector by sector (256 pages of 4 bytes each). The data area starts at
    /// page 8 of sector 0, runs to page 223 and goes on from page 0 to 223 of sector 1 (as NfcUtility reads it); 0xFE ends it.
    /// </summary>
    public sealed class Tag : Java.Lang.Object
    {
        public const int PageSize = 4;
        public const int PagesPerSector = 256;
        public const int SectorCount = 2;
        public const int DataStartPage = 8;
        public const int LastDataPageOfSector0 = 223;

        internal readonly byte[][] Sectors;

        public Tag(byte[] memory)
        {
            Sectors = new byte[SectorCount][];
            for (int s = 0; s < SectorCount; s++)
            {
                Sectors[s] = new byte[PagesPerSector * PageSize];
                var offset = s * Sectors[s].Length;
                if (memory != null && offset < memory.Length)
                {
                    Array.Copy(memory, offset, Sectors[s], 0, Math.Min(Sectors[s].Length, memory.Length - offset));
                }
            }
        }

        /// <summary>The tag most recently connected to (read or written) or brought into the field.</summary>
        public static Tag LastUsed { get; internal set; }

        /// <summary>False once the tag has been taken away: its operations then throw TagLostException.</summary>
        public bool InField { get; internal set; }

        /// <summary>Sector 0 then sector 1.</summary>
        public byte[] Memory => Sectors.SelectMany(s => s).ToArray();

        /// <summary>
        /// A tag whose data area holds the bytes, ended by 0xFE, with the NDEF TLV header (03 FF length) at page 4.
        /// </summary>
        public static Tag FromData(byte[] data)
        {
            var image = new byte[SectorCount * PagesPerSector * PageSize];
            var withEnd = data.Concat(new byte[] { 0xFE }).ToArray();
            var positions = DataPositions().Take(withEnd.Length + 1).ToList();
            if (positions.Count < withEnd.Length)
            {
                throw new ArgumentException($"{data.Length} bytes do not fit in the tag's data area");
            }
            for (int i = 0; i < withEnd.Length; i++)
            {
                image[positions[i]] = withEnd[i];
            }
            var length = data.Length + 12;
            image[4 * PageSize] = 0x03;
            image[4 * PageSize + 1] = 0xFF;
            image[4 * PageSize + 2] = (byte)(length >> 8);
            image[4 * PageSize + 3] = (byte)length;
            var hash = data.Aggregate(17, (h, b) => unchecked(h * 31 + b));
            var uid = new byte[] { 0x04, (byte)(hash >> 24), (byte)(hash >> 16), (byte)(hash >> 8), (byte)hash, 0x5A, 0x80 };
            Array.Copy(uid, image, uid.Length);
            return new Tag(image);
        }

        /// <summary>The data area up to the first 0xFE (or its end).</summary>
        public byte[] ReadData()
        {
            var memory = Memory;
            var result = new List<byte>();
            foreach (var position in DataPositions())
            {
                if (memory[position] == 0xFE)
                {
                    break;
                }
                result.Add(memory[position]);
            }
            return result.ToArray();
        }

        // Byte offsets in Memory of the data area, in order.
        private static IEnumerable<int> DataPositions()
        {
            var firstEnd = (LastDataPageOfSector0 + 1) * PageSize;
            for (int i = DataStartPage * PageSize; i < firstEnd; i++)
            {
                yield return i;
            }
            var sector1 = PagesPerSector * PageSize;
            for (int i = 0; i < firstEnd; i++)
            {
                yield return sector1 + i;
            }
        }
    }

    /// <summary>
    /// The phone's NFC controller. Tags go to reader mode: the app turns foreground dispatch on only while reader
    /// mode is on, and reader mode wins over it, as on Android.
    /// </summary>
    public sealed class NfcAdapter : Java.Lang.Object
    {
        public const string ActionNdefDiscovered = "android.nfc.action.NDEF_DISCOVERED";
        public const string ActionTechDiscovered = "android.nfc.action.TECH_DISCOVERED";
        public const string ActionTagDiscovered = "android.nfc.action.TAG_DISCOVERED";
        public const string ExtraTag = "android.nfc.extra.TAG";

        private static readonly object gate = new object();
        private static IReaderCallback readerCallback;
        private static Activity readerActivity;

        public interface IReaderCallback
        {
            void OnTagDiscovered(Tag tag);
        }

        /// <summary>False makes this a phone without NFC (GetDefaultAdapter returns null).</summary>
        public static bool HasNfc { get; set; } = true;

        public static NfcAdapter GetDefaultAdapter(Context context)
        {
            return HasNfc ? new NfcAdapter() : null;
        }

        public void EnableReaderMode(Activity activity, IReaderCallback callback, NfcReaderFlags flags, Bundle extras)
        {
            lock (gate)
            {
                readerActivity = activity;
                readerCallback = (flags & NfcReaderFlags.NfcA) != 0 ? callback : null;
            }
        }

        public void DisableReaderMode(Activity activity)
        {
            lock (gate)
            {
                if (readerActivity == activity)
                {
                    readerActivity = null;
                    readerCallback = null;
                }
            }
        }

        public void EnableForegroundDispatch(Activity activity, PendingIntent intent, IntentFilter[] filters, string[][] techLists)
        {
        }

        public void DisableForegroundDispatch(Activity activity)
        {
        }

        /// <summary>The RF field: the phone brings tags to it.</summary>
        public static class Field
        {
            /// <summary>
            /// The tag comes into the field. Reader mode gets it on a binder thread (OnTagDiscovered).
            /// The task ends when the app's callback returns; its result tells whether anyone was listening.
            /// </summary>
            public static Task<bool> Present(Tag tag)
            {
                IReaderCallback callback;
                lock (gate)
                {
                    callback = readerCallback;
                }
                Tag.LastUsed = tag;
                tag.InField = true;
                if (callback != null)
                {
                    return Task.Run(() =>
                    {
                        callback.OnTagDiscovered(tag);
                        return true;
                    });
                }
                return Task.FromResult(false);
            }

            /// <summary>The tag is taken away from the phone.</summary>
            public static void Remove(Tag tag)
            {
                tag.InField = false;
            }
        }
    }
}

namespace Android.Nfc.Tech
{
    /// <summary>
    /// MIFARE Ultralight / NTAG access to a Tag: ReadPages returns 4 pages (16 bytes, rolling over at the sector's
    /// end), WritePage writes one page of 4 bytes (pages 0-2 are locked), and Transceive knows only the
    /// sector-select command: C2 FF answers ACK (0x0A), then the sector number (4 bytes) switches sector with a
    /// passive ACK, which Android reports as a failed transceive (IOException). Connect starts in sector 0.
    /// </summary>
    public sealed class MifareUltralight : Java.Lang.Object
    {
        private readonly Tag tag;
        private int sector;
        private bool sectorSelectPending;

        private MifareUltralight(Tag tag)
        {
            this.tag = tag;
        }

        public static MifareUltralight Get(Tag tag)
        {
            return tag == null ? null : new MifareUltralight(tag);
        }

        public bool IsConnected { get; private set; }

        public void Connect()
        {
            if (IsConnected)
            {
                throw new InvalidOperationException("Close other technology first!");
            }
            IsConnected = true;
            sector = 0;
            sectorSelectPending = false;
            Tag.LastUsed = tag;
        }

        public void Close()
        {
            IsConnected = false;
        }

        public byte[] ReadPages(int pageOffset)
        {
            CheckConnected();
            sectorSelectPending = false;
            var memory = tag.Sectors[sector];
            var result = new byte[4 * Tag.PageSize];
            for (int i = 0; i < result.Length; i++)
            {
                var page = (pageOffset + i / Tag.PageSize) % Tag.PagesPerSector;
                result[i] = memory[page * Tag.PageSize + i % Tag.PageSize];
            }
            return result;
        }

        public void WritePage(int pageOffset, byte[] data)
        {
            CheckConnected();
            sectorSelectPending = false;
            if (data == null || data.Length != Tag.PageSize)
            {
                throw new ArgumentException("must write 4 bytes");
            }
            if (pageOffset < 0 || pageOffset >= Tag.PagesPerSector)
            {
                throw new ArgumentOutOfRangeException(nameof(pageOffset), "page out of bounds: " + pageOffset);
            }
            if (sector == 0 && pageOffset < 3)
            {
                throw new Java.IO.IOException("Transceive failed");
            }
            Array.Copy(data, 0, tag.Sectors[sector], pageOffset * Tag.PageSize, Tag.PageSize);
        }

        public byte[] Transceive(byte[] data)
        {
            CheckConnected();
            if (sectorSelectPending)
            {
                sectorSelectPending = false;
                if (data.Length == 4 && data[0] < Tag.SectorCount)
                {
                    sector = data[0];
                }
                throw new Java.IO.IOException("Transceive failed");
            }
            if (data.Length == 2 && data[0] == 0xC2 && data[1] == 0xFF)
            {
                sectorSelectPending = true;
                return new byte[] { 0x0A };
            }
            return new byte[] { 0x00 };
        }

        private void CheckConnected()
        {
            if (!IsConnected)
            {
                throw new InvalidOperationException("Call connect() first!");
            }
            if (!tag.InField)
            {
                throw new TagLostException();
            }
        }
    }
}
