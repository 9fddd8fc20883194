/*
 * Defines the array data types for bool, byte, double, float, int, long, sbyte, short and string,
 * each mapping a CLR array to bytes as a count written by WriteSize followed by the elements in
 * index order. Every class hands single elements to its ValueDataType, so an array's byte layout,
 * comparison, text view and text parsing all follow its element type. Reading goes through the
 * base Read, which fetches the count and then calls ReadByCount, so WriteData has to produce
 * elements in the same order ReadByCount consumes them. The text form joins element views with ",
 * ", and parsing splits on commas and spaces, so that form reads back element by element.
 */
using System.IO;
using System.Text;

namespace Obravel.ByteParser.DataTypes
{
    /// <summary>
    /// Handles bool[]; the generic arguments bind ValueDataType to a BooleanDataType instance
    /// private to this object.
    /// </summary>
    public class BooleanArrayDataType : BaseArrayDataType<BooleanDataType, bool, bool[]>
    {
        /// <summary>
        /// Tag from the DataType enumeration for this array kind; each class in this file returns
        /// its own member.
        /// </summary>
        protected override DataType TypeValue { get { return DataType.BooleanArray; } }

        /// <summary>
        /// A new zero-length array on every access, so no two callers share one mutable default.
        /// </summary>
        protected override bool[] DefaultObject { get { return new bool[0]; } }

        /// <summary>
        /// The array is sized from the stored count before any element is read. If the bytes end
        /// early, ReadData does not throw: each missing element is left false.
        /// </summary>
        protected override bool[] ReadByCount(BinaryReader reader, ushort count)
        {
            bool[] result = new bool[count];
            for (int i = 0; i < count; i++)
            {
                result[i] = ValueDataType.ReadData(reader);
            }
            return result;
        }

        /// <summary>
        /// data must be non-null, since data.Length is read before anything is written; the count
        /// goes out first so that Read can size the array before reading any element.
        /// </summary>
        public override void WriteData(BinaryWriter writer, bool[] data)
        {
            WriteSize(writer, data.Length);
            foreach (bool item in data)
            {
                ValueDataType.WriteData(writer, item);
            }
        }

        /// <summary>
        /// Once the three null checks pass, both arrays are non-null, so the Length comparison
        /// below cannot dereference null; arrays of different length count as changed without any
        /// element being visited.
        /// </summary>
        public override bool IsObjectsChanged(bool[] oldObj, bool[] newObj)
        {
            if (oldObj == null && newObj == null) { return false; }
            if (oldObj != null && newObj == null) { return true; }
            if (oldObj == null && newObj != null) { return true; }
            if (oldObj.Length != newObj.Length) { return true; }
            for (int i = 0; i < oldObj.Length; i++)
            {
                if (ValueDataType.IsObjectsChanged(oldObj[i], newObj[i])) { return true; }
            }
            return false;
        }

        public override string ToViewString(bool[] data)
        {
            // Null and empty input both give "0" rather than an empty string.
            if (data == null || data.Length == 0) { return "0"; }
            // Seeding the builder with the first element and prefixing each later one with ", "
            // avoids a trailing separator: elements rendered as a, b and c give "a, b, c".
            StringBuilder sb = new StringBuilder(ValueDataType.ToViewString(data[0]));
            for (int i = 1; i < data.Length; i++)
            {
                sb.AppendFormat(", {0}", ValueDataType.ToViewString(data[i]));
            }
            return sb.ToString();
        }

        public override bool[] CustomParse(string value)
        {
            // Input that is empty or holds only separators gives zero tokens and so a zero-length
            // array; a null value throws from Split.
            string[] strDatas = SplitString(value);
            bool[] result = new bool[strDatas.Length];
            for (int i = 0; i < strDatas.Length; i++)
            {
                result[i] = ValueDataType.CustomParse(strDatas[i]);
            }
            return result;
        }
    }

    /// <summary>
    /// Handles byte[] with the same count-then-elements layout; each byte goes through its own
    /// ByteDataType instance.
    /// </summary>
    public class ByteArrayDataType : BaseArrayDataType<ByteDataType, byte, byte[]>
    {
        protected override DataType TypeValue { get { return DataType.ByteArray; } }

        protected override byte[] DefaultObject { get { return new byte[0]; } }

        /// <summary>
        /// count comes from a ushort, so at most 65535 elements are allocated however many bytes
        /// remain in the stream.
        /// </summary>
        protected override byte[] ReadByCount(BinaryReader reader, ushort count)
        {
            byte[] result = new byte[count];
            for (int i = 0; i < count; i++)
            {
                result[i] = ValueDataType.ReadData(reader);
            }
            return result;
        }

        public override void WriteData(BinaryWriter writer, byte[] data)
        {
            // The prefix is written even for an empty array, so a zero-length array still produces
            // the count bytes with nothing after them.
            WriteSize(writer, data.Length);
            foreach (byte item in data)
            {
                ValueDataType.WriteData(writer, item);
            }
        }

        public override bool IsObjectsChanged(byte[] oldObj, byte[] newObj)
        {
            if (oldObj == null && newObj == null) { return false; }
            if (oldObj != null && newObj == null) { return true; }
            if (oldObj == null && newObj != null) { return true; }
            // Example: {1, 2} against {1, 2, 3} returns true here without comparing elements,
            // while {1, 2} against {1, 3} reaches the loop and returns true at index 1.
            if (oldObj.Length != newObj.Length) { return true; }
            for (int i = 0; i < oldObj.Length; i++)
            {
                if (ValueDataType.IsObjectsChanged(oldObj[i], newObj[i])) { return true; }
            }
            return false;
        }

        public override string ToViewString(byte[] data)
        {
            // Only the first element seeds the builder, so a single-element array renders without
            // any separator.
            if (data == null || data.Length == 0) { return "0"; }
            StringBuilder sb = new StringBuilder(ValueDataType.ToViewString(data[0]));
            for (int i = 1; i < data.Length; i++)
            {
                sb.AppendFormat(", {0}", ValueDataType.ToViewString(data[i]));
            }
            return sb.ToString();
        }

        public override byte[] CustomParse(string value)
        {
            // SplitString drops empty entries, so "1, 2,,3" yields the tokens 1, 2 and 3 and a
            // three-element array.
            string[] strDatas = SplitString(value);
            byte[] result = new byte[strDatas.Length];
            for (int i = 0; i < strDatas.Length; i++)
            {
                result[i] = ValueDataType.CustomParse(strDatas[i]);
            }
            return result;
        }
    }

    /// <summary>
    /// Handles double[]; element encoding, comparison and text form all come from DoubleDataType.
    /// </summary>
    public class DoubleArrayDataType : BaseArrayDataType<DoubleDataType, double, double[]>
    {
        protected override DataType TypeValue { get { return DataType.DoubleArray; } }

        protected override double[] DefaultObject { get { return new double[0]; } }

        /// <summary>
        /// Elements are read in index order, the order WriteData produced them, and each read
        /// advances the shared reader past that element.
        /// </summary>
        protected override double[] ReadByCount(BinaryReader reader, ushort count)
        {
            double[] result = new double[count];
            for (int i = 0; i < count; i++)
            {
                result[i] = ValueDataType.ReadData(reader);
            }
            return result;
        }

        public override void WriteData(BinaryWriter writer, double[] data)
        {
            // WriteSize narrows data.Length, an int, to the ushort prefix.
            WriteSize(writer, data.Length);
            foreach (double item in data)
            {
                ValueDataType.WriteData(writer, item);
            }
        }

        /// <summary>
        /// Each element comparison is left to DoubleDataType, so how special values such as NaN
        /// compare is decided there.
        /// </summary>
        public override bool IsObjectsChanged(double[] oldObj, double[] newObj)
        {
            if (oldObj == null && newObj == null) { return false; }
            if (oldObj != null && newObj == null) { return true; }
            if (oldObj == null && newObj != null) { return true; }
            if (oldObj.Length != newObj.Length) { return true; }
            for (int i = 0; i < oldObj.Length; i++)
            {
                if (ValueDataType.IsObjectsChanged(oldObj[i], newObj[i])) { return true; }
            }
            return false;
        }

        public override string ToViewString(double[] data)
        {
            // If the elements render as 1.5 and 2, the result is "1.5, 2", which CustomParse
            // splits back into two tokens.
            if (data == null || data.Length == 0) { return "0"; }
            StringBuilder sb = new StringBuilder(ValueDataType.ToViewString(data[0]));
            for (int i = 1; i < data.Length; i++)
            {
                sb.AppendFormat(", {0}", ValueDataType.ToViewString(data[i]));
            }
            return sb.ToString();
        }

        public override double[] CustomParse(string value)
        {
            // Each token is parsed by DoubleDataType.CustomParse; nothing here catches, so an
            // exception from any element propagates and no partial array is returned.
            string[] strDatas = SplitString(value);
            double[] result = new double[strDatas.Length];
            for (int i = 0; i < strDatas.Length; i++)
            {
                result[i] = ValueDataType.CustomParse(strDatas[i]);
            }
            return result;
        }
    }

    /// <summary>
    /// Handles float[] with the shared count-then-elements layout.
    /// </summary>
    public class FloatArrayDataType : BaseArrayDataType<FloatDataType, float, float[]>
    {
        protected override DataType TypeValue { get { return DataType.FloatArray; } }

        protected override float[] DefaultObject { get { return new float[0]; } }

        /// <summary>
        /// The array length is the stored count, not the number of bytes left in the stream.
        /// </summary>
        protected override float[] ReadByCount(BinaryReader reader, ushort count)
        {
            float[] result = new float[count];
            for (int i = 0; i < count; i++)
            {
                result[i] = ValueDataType.ReadData(reader);
            }
            return result;
        }

        public override void WriteData(BinaryWriter writer, float[] data)
        {
            // Elements follow the prefix with nothing between them, so the reader finds the first
            // float right after the count.
            WriteSize(writer, data.Length);
            foreach (float item in data)
            {
                ValueDataType.WriteData(writer, item);
            }
        }

        /// <summary>
        /// Returns false only when both are null, or when the lengths match and FloatDataType
        /// reports no element as changed.
        /// </summary>
        public override bool IsObjectsChanged(float[] oldObj, float[] newObj)
        {
            if (oldObj == null && newObj == null) { return false; }
            if (oldObj != null && newObj == null) { return true; }
            if (oldObj == null && newObj != null) { return true; }
            if (oldObj.Length != newObj.Length) { return true; }
            for (int i = 0; i < oldObj.Length; i++)
            {
                if (ValueDataType.IsObjectsChanged(oldObj[i], newObj[i])) { return true; }
            }
            return false;
        }

        public override string ToViewString(float[] data)
        {
            // The view lists every element, so its length grows with the array; nothing here
            // shortens long arrays.
            if (data == null || data.Length == 0) { return "0"; }
            StringBuilder sb = new StringBuilder(ValueDataType.ToViewString(data[0]));
            for (int i = 1; i < data.Length; i++)
            {
                sb.AppendFormat(", {0}", ValueDataType.ToViewString(data[i]));
            }
            return sb.ToString();
        }

        public override float[] CustomParse(string value)
        {
            // Spaces act as separators too, so "1 2" and "1,2" both give two floats.
            string[] strDatas = SplitString(value);
            float[] result = new float[strDatas.Length];
            for (int i = 0; i < strDatas.Length; i++)
            {
                result[i] = ValueDataType.CustomParse(strDatas[i]);
            }
            return result;
        }
    }

    /// <summary>
    /// Handles int[], delegating each element to IntDataType.
    /// </summary>
    public class IntArrayDataType : BaseArrayDataType<IntDataType, int, int[]>
    {
        protected override DataType TypeValue { get { return DataType.IntArray; } }

        protected override int[] DefaultObject { get { return new int[0]; } }

        /// <summary>
        /// With a count of 0, a zero-length array comes back and nothing further is read from the
        /// stream.
        /// </summary>
        protected override int[] ReadByCount(BinaryReader reader, ushort count)
        {
            int[] result = new int[count];
            for (int i = 0; i < count; i++)
            {
                result[i] = ValueDataType.ReadData(reader);
            }
            return result;
        }

        public override void WriteData(BinaryWriter writer, int[] data)
        {
            // The count is written before the first element, matching Read, which reads the count
            // before calling ReadByCount.
            WriteSize(writer, data.Length);
            foreach (int item in data)
            {
                ValueDataType.WriteData(writer, item);
            }
        }

        public override bool IsObjectsChanged(int[] oldObj, int[] newObj)
        {
            if (oldObj == null && newObj == null) { return false; }
            if (oldObj != null && newObj == null) { return true; }
            if (oldObj == null && newObj != null) { return true; }
            // Example: {} against {} returns false, because the lengths match and the loop runs
            // zero times.
            if (oldObj.Length != newObj.Length) { return true; }
            for (int i = 0; i < oldObj.Length; i++)
            {
                if (ValueDataType.IsObjectsChanged(oldObj[i], newObj[i])) { return true; }
            }
            return false;
        }

        public override string ToViewString(int[] data)
        {
            // An int[] holding only a 0 also renders as "0" through the loop path, so the view
            // alone does not tell it from an empty or null array.
            if (data == null || data.Length == 0) { return "0"; }
            StringBuilder sb = new StringBuilder(ValueDataType.ToViewString(data[0]));
            for (int i = 1; i < data.Length; i++)
            {
                sb.AppendFormat(", {0}", ValueDataType.ToViewString(data[i]));
            }
            return sb.ToString();
        }

        public override int[] CustomParse(string value)
        {
            // "" and " , " both give zero tokens and an empty int[].
            string[] strDatas = SplitString(value);
            int[] result = new int[strDatas.Length];
            for (int i = 0; i < strDatas.Length; i++)
            {
                result[i] = ValueDataType.CustomParse(strDatas[i]);
            }
            return result;
        }
    }

    /// <summary>
    /// Handles long[] with the same layout and text rules as the other arrays.
    /// </summary>
    public class LongArrayDataType : BaseArrayDataType<LongDataType, long, long[]>
    {
        protected override DataType TypeValue { get { return DataType.LongArray; } }

        protected override long[] DefaultObject { get { return new long[0]; } }

        protected override long[] ReadByCount(BinaryReader reader, ushort count)
        {
            // Every index from 0 to count - 1 is assigned from one element read, so the result
            // always has exactly count entries.
            long[] result = new long[count];
            for (int i = 0; i < count; i++)
            {
                result[i] = ValueDataType.ReadData(reader);
            }
            return result;
        }

        public override void WriteData(BinaryWriter writer, long[] data)
        {
            // A null data throws at data.Length before the prefix is written, so no partial output
            // reaches the writer.
            WriteSize(writer, data.Length);
            foreach (long item in data)
            {
                ValueDataType.WriteData(writer, item);
            }
        }

        public override bool IsObjectsChanged(long[] oldObj, long[] newObj)
        {
            if (oldObj == null && newObj == null) { return false; }
            if (oldObj != null && newObj == null) { return true; }
            if (oldObj == null && newObj != null) { return true; }
            // Length is checked before contents, so a longer array counts as changed even if it
            // begins with all of the other array's values.
            if (oldObj.Length != newObj.Length) { return true; }
            for (int i = 0; i < oldObj.Length; i++)
            {
                if (ValueDataType.IsObjectsChanged(oldObj[i], newObj[i])) { return true; }
            }
            return false;
        }

        public override string ToViewString(long[] data)
        {
            // Each element is rendered by LongDataType.ToViewString, so number formatting is
            // decided there.
            if (data == null || data.Length == 0) { return "0"; }
            StringBuilder sb = new StringBuilder(ValueDataType.ToViewString(data[0]));
            for (int i = 1; i < data.Length; i++)
            {
                sb.AppendFormat(", {0}", ValueDataType.ToViewString(data[i]));
            }
            return sb.ToString();
        }

        public override long[] CustomParse(string value)
        {
            // '-' is not a separator, so negative numbers survive splitting: "-1, 2" gives the
            // tokens -1 and 2.
            string[] strDatas = SplitString(value);
            long[] result = new long[strDatas.Length];
            for (int i = 0; i < strDatas.Length; i++)
            {
                result[i] = ValueDataType.CustomParse(strDatas[i]);
            }
            return result;
        }
    }

    /// <summary>
    /// Handles sbyte[] through SByteDataType, element by element.
    /// </summary>
    public class SByteArrayDataType : BaseArrayDataType<SByteDataType, sbyte, sbyte[]>
    {
        protected override DataType TypeValue { get { return DataType.SByteArray; } }

        protected override sbyte[] DefaultObject { get { return new sbyte[0]; } }

        /// <summary>
        /// The allocation happens before any element is read, so its size depends only on the
        /// stored count.
        /// </summary>
        protected override sbyte[] ReadByCount(BinaryReader reader, ushort count)
        {
            sbyte[] result = new sbyte[count];
            for (int i = 0; i < count; i++)
            {
                result[i] = ValueDataType.ReadData(reader);
            }
            return result;
        }

        public override void WriteData(BinaryWriter writer, sbyte[] data)
        {
            // Elements are written in index order, the same order ReadByCount fills them.
            WriteSize(writer, data.Length);
            foreach (sbyte item in data)
            {
                ValueDataType.WriteData(writer, item);
            }
        }

        public override bool IsObjectsChanged(sbyte[] oldObj, sbyte[] newObj)
        {
            if (oldObj == null && newObj == null) { return false; }
            if (oldObj != null && newObj == null) { return true; }
            if (oldObj == null && newObj != null) { return true; }
            // Example: {-1, 5} against {-1, 5} passes the length check and both element
            // comparisons, so false is returned.
            if (oldObj.Length != newObj.Length) { return true; }
            for (int i = 0; i < oldObj.Length; i++)
            {
                if (ValueDataType.IsObjectsChanged(oldObj[i], newObj[i])) { return true; }
            }
            return false;
        }

        public override string ToViewString(sbyte[] data)
        {
            if (data == null || data.Length == 0) { return "0"; }
            // Later elements are appended one at a time; separators come only from the ", " prefix
            // on each element after the first.
            StringBuilder sb = new StringBuilder(ValueDataType.ToViewString(data[0]));
            for (int i = 1; i < data.Length; i++)
            {
                sb.AppendFormat(", {0}", ValueDataType.ToViewString(data[i]));
            }
            return sb.ToString();
        }

        public override sbyte[] CustomParse(string value)
        {
            // Tokens are parsed independently and in order; an exception from any one element
            // leaves no partial array returned.
            string[] strDatas = SplitString(value);
            sbyte[] result = new sbyte[strDatas.Length];
            for (int i = 0; i < strDatas.Length; i++)
            {
                result[i] = ValueDataType.CustomParse(strDatas[i]);
            }
            return result;
        }
    }

    /// <summary>
    /// Handles short[] through ShortDataType.
    /// </summary>
    public class ShortArrayDataType : BaseArrayDataType<ShortDataType, short, short[]>
    {
        protected override DataType TypeValue { get { return DataType.ShortArray; } }

        protected override short[] DefaultObject { get { return new short[0]; } }

        protected override short[] ReadByCount(BinaryReader reader, ushort count)
        {
            // Each element read consumes whatever bytes ShortDataType reads for one value, so an
            // element type with a different width shifts every later element.
            short[] result = new short[count];
            for (int i = 0; i < count; i++)
            {
                result[i] = ValueDataType.ReadData(reader);
            }
            return result;
        }

        public override void WriteData(BinaryWriter writer, short[] data)
        {
            // The count prefix always comes from the shared UShort type, whatever the element type
            // is.
            WriteSize(writer, data.Length);
            foreach (short item in data)
            {
                ValueDataType.WriteData(writer, item);
            }
        }

        public override bool IsObjectsChanged(short[] oldObj, short[] newObj)
        {
            // Passing the same array as both arguments gets past every check and compares each
            // element with itself.
            if (oldObj == null && newObj == null) { return false; }
            if (oldObj != null && newObj == null) { return true; }
            if (oldObj == null && newObj != null) { return true; }
            if (oldObj.Length != newObj.Length) { return true; }
            for (int i = 0; i < oldObj.Length; i++)
            {
                if (ValueDataType.IsObjectsChanged(oldObj[i], newObj[i])) { return true; }
            }
            return false;
        }

        public override string ToViewString(short[] data)
        {
            if (data == null || data.Length == 0) { return "0"; }
            StringBuilder sb = new StringBuilder(ValueDataType.ToViewString(data[0]));
            // The loop starts at 1 because the first element already seeded the builder.
            for (int i = 1; i < data.Length; i++)
            {
                sb.AppendFormat(", {0}", ValueDataType.ToViewString(data[i]));
            }
            return sb.ToString();
        }

        public override short[] CustomParse(string value)
        {
            // Commas and spaces both end a token, so "3,4 5" gives three shorts.
            string[] strDatas = SplitString(value);
            short[] result = new short[strDatas.Length];
            for (int i = 0; i < strDatas.Length; i++)
            {
                result[i] = ValueDataType.CustomParse(strDatas[i]);
            }
            return result;
        }
    }

    /// <summary>
    /// Handles string[], delegating each string to StringDataType.
    /// </summary>
    public class StringArrayDataType : BaseArrayDataType<StringDataType, string, string[]>
    {
        protected override DataType TypeValue { get { return DataType.StringArray; } }

        protected override string[] DefaultObject { get { return new string[0]; } }

        protected override string[] ReadByCount(BinaryReader reader, ushort count)
        {
            // Slots start as null and are each filled by one string element read.
            string[] result = new string[count];
            for (int i = 0; i < count; i++)
            {
                result[i] = ValueDataType.ReadData(reader);
            }
            return result;
        }

        public override void WriteData(BinaryWriter writer, string[] data)
        {
            // Each string, including null or empty ones, is handed to StringDataType as it is; how
            // it encodes them is decided there.
            WriteSize(writer, data.Length);
            foreach (string item in data)
            {
                ValueDataType.WriteData(writer, item);
            }
        }

        /// <summary>
        /// Strings are compared through StringDataType.IsObjectsChanged, not by reference here.
        /// </summary>
        public override bool IsObjectsChanged(string[] oldObj, string[] newObj)
        {
            if (oldObj == null && newObj == null) { return false; }
            if (oldObj != null && newObj == null) { return true; }
            if (oldObj == null && newObj != null) { return true; }
            if (oldObj.Length != newObj.Length) { return true; }
            for (int i = 0; i < oldObj.Length; i++)
            {
                if (ValueDataType.IsObjectsChanged(oldObj[i], newObj[i])) { return true; }
            }
            return false;
        }

        public override string ToViewString(string[] data)
        {
            // Each string is placed in the output as StringDataType renders it, without quoting.
            if (data == null || data.Length == 0) { return "0"; }
            StringBuilder sb = new StringBuilder(ValueDataType.ToViewString(data[0]));
            for (int i = 1; i < data.Length; i++)
            {
                sb.AppendFormat(", {0}", ValueDataType.ToViewString(data[i]));
            }
            return sb.ToString();
        }

        public override string[] CustomParse(string value)
        {
            // Commas and spaces inside a string cannot be expressed: "hello world,x" parses to the
            // three strings hello, world and x, and no token is ever empty.
            string[] strDatas = SplitString(value);
            string[] result = new string[strDatas.Length];
            for (int i = 0; i < strDatas.Length; i++)
            {
                result[i] = ValueDataType.CustomParse(strDatas[i]);
            }
            return result;
        }
    }
}
