/*
 * Builds one shared instance of each scalar, array and list data type declared below when the
 * class is first touched, and indexes them by the CLR type each reports through GetSourceType.
 * Callers either use the named static fields directly or look a type up with TryGetValue, and both
 * routes hand out the same instances created in the static constructor. Array types also reach
 * back here for UShort, which they use for their count prefix.
 */
using System;
using System.Collections.Generic;
using Obravel.ByteParser.DataTypes;

namespace Obravel.ByteParser
{
    public class BaseLibrary
    {
        /// <summary>
        /// Scalar types; these readonly fields are assigned only in the static constructor, which
        /// runs before any of them can be read from outside.
        /// </summary>
        public static readonly BooleanDataType Boolean;
        public static readonly ByteDataType Byte;
        public static readonly SByteDataType SByte;
        public static readonly ShortDataType Short;
        public static readonly UShortDataType UShort;
        public static readonly IntDataType Int;
        public static readonly UIntDataType UInt;
        public static readonly LongDataType Long;
        public static readonly ULongDataType ULong;
        public static readonly FloatDataType Float;
        public static readonly DoubleDataType Double;
        public static readonly StringDataType String;

        /// <summary>
        /// Each array type builds its own element data type on first use but takes the count prefix
        /// from the UShort instance above.
        /// </summary>
        public static readonly BooleanArrayDataType BooleanArray;
        public static readonly ByteArrayDataType ByteArray;
        public static readonly SByteArrayDataType SByteArray;
        public static readonly ShortArrayDataType ShortArray;
        public static readonly UShortArrayDataType UShortArray;
        public static readonly IntArrayDataType IntArray;
        public static readonly UIntArrayDataType UIntArray;
        public static readonly LongArrayDataType LongArray;
        public static readonly ULongArrayDataType ULongArray;
        public static readonly FloatArrayDataType FloatArray;
        public static readonly DoubleArrayDataType DoubleArray;
        public static readonly StringArrayDataType StringArray;

        /// <summary>
        /// The generic arguments pair each element CLR type with the scalar data type that handles
        /// it.
        /// </summary>
        public static readonly ListDataType<bool, BooleanDataType> BooleanList;
        public static readonly ListDataType<byte, ByteDataType> ByteList;
        public static readonly ListDataType<sbyte, SByteDataType> SByteList;
        public static readonly ListDataType<short, ShortDataType> ShortList;
        public static readonly ListDataType<ushort, UShortDataType> UShortList;
        public static readonly ListDataType<int, IntDataType> IntList;
        public static readonly ListDataType<uint, UIntDataType> UIntList;
        public static readonly ListDataType<long, LongDataType> LongList;
        public static readonly ListDataType<ulong, ULongDataType> ULongList;
        public static readonly ListDataType<float, FloatDataType> FloatList;
        public static readonly ListDataType<double, DoubleDataType> DoubleList;
        public static readonly ListDataType<string, StringDataType> StringList;

        /// <summary>
        /// Keyed by each instance's GetSourceType; entries are added only in the static constructor
        /// and nothing here removes them.
        /// </summary>
        private static Dictionary<Type, BaseDataType> _dataTypes;

        static BaseLibrary()
        {
            // Must exist before the first Add below, which writes into it.
            _dataTypes = new Dictionary<Type, BaseDataType>();

            // An assignment expression yields the new instance, so one statement both sets the
            // public field and registers it.
            Add(Boolean = new BooleanDataType());
            Add(Byte = new ByteDataType());
            Add(SByte = new SByteDataType());
            Add(Short = new ShortDataType());
            Add(UShort = new UShortDataType());
            Add(Int = new IntDataType());
            Add(UInt = new UIntDataType());
            Add(Long = new LongDataType());
            Add(ULong = new ULongDataType());
            Add(Float = new FloatDataType());
            Add(Double = new DoubleDataType());
            Add(String = new StringDataType());

            // Registered after the scalars, so UShort, which the arrays use for their count
            // prefix, is already set by this point.
            Add(BooleanArray = new BooleanArrayDataType());
            Add(ByteArray = new ByteArrayDataType());
            Add(SByteArray = new SByteArrayDataType());
            Add(ShortArray = new ShortArrayDataType());
            Add(UShortArray = new UShortArrayDataType());
            Add(IntArray = new IntArrayDataType());
            Add(UIntArray = new UIntArrayDataType());
            Add(LongArray = new LongArrayDataType());
            Add(ULongArray = new ULongArrayDataType());
            Add(FloatArray = new FloatArrayDataType());
            Add(DoubleArray = new DoubleArrayDataType());
            Add(StringArray = new StringArrayDataType());

            Add(BooleanList = new ListDataType<bool, BooleanDataType>());
            Add(ByteList = new ListDataType<byte, ByteDataType>());
            Add(SByteList = new ListDataType<sbyte, SByteDataType>());
            Add(ShortList = new ListDataType<short, ShortDataType>());
            Add(UShortList = new ListDataType<ushort, UShortDataType>());
            Add(IntList = new ListDataType<int, IntDataType>());
            Add(UIntList = new ListDataType<uint, UIntDataType>());
            Add(LongList = new ListDataType<long, LongDataType>());
            Add(ULongList = new ListDataType<ulong, ULongDataType>());
            Add(FloatList = new ListDataType<float, FloatDataType>());
            Add(DoubleList = new ListDataType<double, DoubleDataType>());
            Add(StringList = new ListDataType<string, StringDataType>());
        }

        /// <summary>
        /// Dictionary.Add throws ArgumentException when two data types report the same source type;
        /// thrown from the static constructor, that leaves the whole class unusable and later
        /// access fails with TypeInitializationException.
        /// </summary>
        protected static void Add(BaseDataType baseDataType)
        {
            _dataTypes.Add(baseDataType.GetSourceType, baseDataType);
        }

        /// <summary>
        /// Matches on the exact Type object, so a base or interface type finds nothing; on false
        /// the out value is null, and a null type throws ArgumentNullException.
        /// </summary>
        public static bool TryGetValue(Type type, out BaseDataType baseDataType)
        {
            return _dataTypes.TryGetValue(type, out baseDataType);
        }
    }
}
