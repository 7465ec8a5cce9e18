/*
 * Holds a byte count that sorts by value and prints as a short KB, MB or GB text.
 */
using System;

namespace Cyvovo.Novapoint.Core.Server.UI
{
	public struct MemorySize : IComparable<MemorySize>, IComparable
	{
		public UInt64 Value { get; set; }

		/// <summary>
		/// obj must be a boxed MemorySize; the cast throws for anything else.
		/// </summary>
		public int CompareTo(object obj)
		{
			MemorySize memoryObj = (MemorySize)obj;

			return Value.CompareTo(memoryObj.Value);
		}

		public int CompareTo(MemorySize other)
		{
			return Value.CompareTo(other.Value);
		}

		public static MemorySize operator +(MemorySize a, MemorySize b)
		{
			return new MemorySize { Value = a.Value + b.Value };
		}

		public override string ToString()
		{
			return FormatSize(Value);
		}

		internal static string FormatSize(UInt64 size)
		{
			const UInt64 KILOBYTES_IN_MEGABYTE = 1024;
			const UInt64 BYTES_IN_KILOBYTE = 1024;
			const UInt64 BYTES_IN_MEGABYTE = BYTES_IN_KILOBYTE * KILOBYTES_IN_MEGABYTE;
			const UInt64 MEGABYTES_IN_GIGABYTE = 1024;
			const UInt64 BYTES_IN_GIGABYTE = BYTES_IN_MEGABYTE * MEGABYTES_IN_GIGABYTE;

			string suffix;
			double metricSize;

			// Below one megabyte the result is always in KB, so 500 bytes prints as 0.49 KB.
			if (size >= BYTES_IN_GIGABYTE)
			{
				suffix = "GB";
				metricSize = size / (double)BYTES_IN_GIGABYTE;
			}
			else if (size >= BYTES_IN_MEGABYTE)
			{
				suffix = "MB";
				metricSize = size / (double)BYTES_IN_MEGABYTE;
			}
			else
			{
				suffix = "KB";
				metricSize = size / (double)BYTES_IN_KILOBYTE;
			}

			if (metricSize >= 1000)
				return string.Format("{0:G4} {1}", metricSize, suffix);

			// Values from 999.5 up to 1000 would need four digits once rounded to three
			// significant digits, so the text is written out as 1000.
			if (metricSize >= 999.5)
				return "1000 " + suffix;

			if (metricSize >= 1)
				return string.Format("{0:G3} {1}", metricSize, suffix);

			// Any nonzero amount under 0.1 is raised to 0.1, so 50 bytes shows 0.1 KB while zero
			// stays 0 KB.
			if (0 < metricSize && metricSize < 0.1)
				metricSize = 0.1;
			return string.Format("{0:G2} {1}", metricSize, suffix);
		}
	}
}
