/*
 * Stores a float as the four bytes BinaryWriter writes for it, defaulting to 0, with text parsed
 * in the invariant culture.
 */
using System;
using System.Globalization;
using System.IO;

namespace Obravel.ByteParser.DataTypes
{
    public class FloatDataType : ValueDataType<Single>
    {
        protected override DataType TypeValue => DataType.Float;

        public override byte Size => 4;

        protected override Single Read(BinaryReader reader)
        {
            // BinaryReader reads the value little-endian regardless of the machine's byte order.
            return reader.ReadSingle();
        }

        public override void WriteData(BinaryWriter writer, Single data)
        {
            writer.Write(data);
        }

        public override Single CustomParse(string value)
        {
            // The invariant culture makes "1.5" read the same on every machine.
            return Single.Parse(value, CultureInfo.InvariantCulture);
        }
    }
}
