/*
 * Shared base for the array data types: it reads a ushort count through the library's UShort type,
 * hands that count to ReadByCount, and supplies the count writer and the text splitter that
 * subclasses use.
 */
using System;
using System.IO;

namespace Obravel.ByteParser.DataTypes
{
    public abstract class BaseArrayDataType<TR, T, TA> : CustomBaseDataType<TA>
        where TR : CustomBaseDataType<T>, new()
    {
        private TR _valueDataType;
        private UShortDataType _sizeDataType;

        /// <summary>
        /// Created on first use with new TR(), one per array-type instance.
        /// </summary>
        protected TR ValueDataType { get { return _valueDataType ?? (_valueDataType = new TR()); } }

        protected UShortDataType SizeDataType { get { return _sizeDataType ?? (_sizeDataType = BaseLibrary.UShort); } }

        protected static string[] SplitString(string value)
        {
            return value.Split(new char[] { ',', ' ' }, StringSplitOptions.RemoveEmptyEntries);
        }

        public override byte Size { get { return 2; } }

        protected override TA Read(BinaryReader reader)
        {
            ushort count = SizeDataType.ReadData(reader);
            return ReadByCount(reader, count);
        }

        protected void WriteSize(BinaryWriter writer, int length)
        {
            // The cast keeps only the low 16 bits, so a length of 65537 is stored as 1.
            SizeDataType.WriteData(writer, (ushort)length);
        }

        protected abstract TA ReadByCount(BinaryReader reader, ushort count);
    }
}
