/*
 * Defines the contract each data type implements to move one kind of value between a BinaryReader
 * or BinaryWriter, text, and change checks. The non-generic base lets callers handle types as
 * plain objects, and the generic base maps those object calls onto typed ones by casting and
 * supplies the Type byte from an enum tag. Reads go through ReadData, which returns the default
 * value instead of throwing when the stream is unreadable, exhausted, or the subclass Read fails.
 * Text parsing treats a lone "-" as the default and hands everything else to CustomParse.
 */
using System;
using System.IO;
using Obravel.Logger;

namespace Obravel.ByteParser.DataTypes
{
    public abstract class BaseDataType
    {
        public abstract byte Type { get; }
        public abstract object GetDefaultObject { get; }
        public abstract Type GetSourceType { get; }
        public abstract byte Size { get; }

        public abstract object ToObject(BinaryReader reader);
        public abstract void ToByteArray(BinaryWriter writer, object data);
        public abstract object Parse(string value);

        public abstract bool Validate(object data);
        
        public abstract bool IsObjectsChanged(object oldObj, object newObj);
    }

    /// <summary>
    /// TEnum is the enum of type tags, turned into the Type byte.
    /// </summary>
    public abstract class BaseDataType<T, TEnum> : BaseDataType where TEnum : struct, IComparable
    {
        protected abstract T DefaultObject { get; }

        protected abstract TEnum TypeValue { get; }

        protected abstract T Read(BinaryReader reader);

        public abstract void WriteData(BinaryWriter writer, T data);

        public abstract T CustomParse(string value);
        
        /// <summary>
        /// Convert.ToByte works on the tag's numeric value, so a tag above 255 would throw an
        /// OverflowException.
        /// </summary>
        public override byte Type => Convert.ToByte(TypeValue);

        public override object GetDefaultObject => DefaultObject;
        
        public override Type GetSourceType => typeof(T);

        public T ReadData(BinaryReader reader)
        {
            // Reading at or past the end yields the default, so a stream that stops early gives
            // defaults for the values it lacks.
            if (!reader.BaseStream.CanRead) return DefaultObject;
            if (reader.BaseStream.Position >= reader.BaseStream.Length) return DefaultObject;
            
            try
            {
                return Read(reader);
            }
            catch (Exception e)
            {
                Log.e("{0}.ReadData exception: {1}", GetType().Name, e);
                return DefaultObject;
            }
        }

        public override object ToObject(BinaryReader reader)
        {
            return ReadData(reader);
        }

        public override void ToByteArray(BinaryWriter writer, object data)
        {
            WriteData(writer, (T) data);
        }

        public override object Parse(string value)
        {
            return value == "-" ? DefaultObject : CustomParse(value);
        }

        public override bool Validate(object data)
        {
            // A null reference never passes, since an is test fails on null.
            return data is T;
        }

        public virtual bool IsObjectsChanged(T oldObj, T newObj)
        {
            return !oldObj.Equals(newObj);
        }
        
        public override bool IsObjectsChanged(object oldObj, object newObj)
        {
            return IsObjectsChanged((T) oldObj, (T) newObj);
        }
        
        public virtual string ToViewString(T data) => data.ToString();
    }
}
