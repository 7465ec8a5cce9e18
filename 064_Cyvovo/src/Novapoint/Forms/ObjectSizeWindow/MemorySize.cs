/*
 * Wraps a byte count so it can be sorted, summed and shown as a short KB, MB or GB string.
 */
using System;

namespace Cyvovo.Novapoint.Forms.ObjectSizeWindow
{
    public struct MemorySize : IComparable<MemorySize>, IComparable
    {
        public UInt64 Value { get; set; }

        public Int32 CompareTo(Object obj)
        {
            MemorySize msize = (MemorySize) obj;
            return Value.CompareTo(msize.Value);
        }
        public Int32 CompareTo(MemorySize other)
        {
            return Value.CompareTo(other.Value);
        }
        public static MemorySize operator +(MemorySize a, MemorySize b)
        {
            return new MemorySize { Value = a.Value + b.Value };
        }
        public override String ToString()
        {
            return FormatSize(Value);
        }
        public static String FormatSize(UInt64 size)
        {
            String description;
            Double value;
            // The thresholds are binary: 0x40000000 is 1024^3 bytes and 0x100000 is 1024^2 bytes,
            // so anything under 1 MB is shown in KB, and 0 bytes comes out as "0 KB".
            if (size >= 0x40000000)
            {
                description = "GB";
                value = ((Double) size) / 1073741824;
            }
            else if (size >= 0x100000)
            {
                description = "MB";
                value = ((Double) size) / 1048576;
            }
            else
            {
                description = "KB";
                value = ((Double) size) / 1024;
            }

            if (value >= 1000) // from here 'G4'
                return String.Format("{0:G4} {1}", value, description);
            // G3 would round 999.5 to 1E+03 in scientific form, so this range is written out as
            // 1000 instead.
            if (value >= 999.5) // from here '1000 MB'
                return "1000 " + description;
            if (value >= 1) // from here 'G3'
                return String.Format("{0:G3} {1}", value, description);
            // Tiny nonzero sizes are raised to 0.1, so 50 bytes (0.049 KB) shows as "0.1 KB",
            // while 500 bytes shows as "0.49 KB".
            if (0 < value && value < 0.1)
                value = 0.1;
            return String.Format("{0:G2} {1}", value, description);
        }
    }
}
