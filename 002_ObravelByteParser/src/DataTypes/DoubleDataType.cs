using System;
using System.IO;

namespace Obravel.ByteParser.DataTypes
{
    public class DoubleDataType : ValueDataType<Double>
    {
        protected override DataType TypeValue => DataType.Double;

        /// <summary>
        /// Eight bytes, as BinaryWriter writes a double.
        /// </summary>
        public override byte Size => 8;

        protected override Double Read(BinaryReader reader)
        {
            return reader.ReadDouble();
        }

        public override void WriteData(BinaryWriter writer, Double data)
        {
            writer.Write(data);
        }

        public override Double CustomParse(string value)
        {
            // Double.Parse(string) uses the current culture, so the decimal separator accepted
            // depends on the machine.
            return Double.Parse(value);
        }
    }
}
