/*
 * Stores a double as the eight bytes BinaryWriter writes for it, defaulting to 0, with text parsed
 * in the invariant culture.
 */
using System;
using System.Globalization;
using System.IO;

namespace Obravel.ByteParser.DataTypes
{
    public class DoubleDataType : ValueDataType<Double>
    {
        protected override DataType TypeValue => DataType.Double;

        public override byte Size => 8;

        protected override Double Read(BinaryReader reader)
        {
            // BinaryReader reads the value little-endian regardless of the machine's byte order.
            return reader.ReadDouble();
        }

        public override void WriteData(BinaryWriter writer, Double data)
        {
            writer.Write(data);
        }

        public override Double CustomParse(string value)
        {
            // The invariant culture makes "1.5" read the same on every machine.
            return Double.Parse(value, CultureInfo.InvariantCulture);
        }
    }
}
