/*
 * Checks the byte parser from both ends: text is encoded with Methods.ToByteArray and decoded with
 * Methods.ToObjects against the same handler list. Missing or cut-short input yields defaults, and
 * a value of the wrong type raises an exception that names its index. The handlers' compare, parse
 * and display methods are then probed case by case.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using Obravel.ByteParser;
using Obravel.ByteParser.DataTypes;
using Xunit;

namespace Obravel.Tests
{
    public class ByteParserTests
    {
        [Fact]
        public void TextFieldsComeBackFromTheirBytes()
        {
            var description = new List<BaseDataType>
            {
                BaseLibrary.Boolean, BaseLibrary.Int, BaseLibrary.String, BaseLibrary.IntArray,
                BaseLibrary.StringList, new DictionaryDataType<IntDataType, StringDataType, int, string>(),
                BaseLibrary.Double,
            };
            var text = new[] { "1", "42", "hello", "1, 2, 3", "a,b", "1:one\r\n2:two", "-" };

            byte[] bytes = Methods.ToByteArray(description, text, out object[] parsed);

            // The Boolean field takes byte 0, so the Int 42 sits at bytes 1 to 4 in little-endian
            // order, with 42 written as 0x2A.
            Assert.Equal("2A-00-00-00", BitConverter.ToString(bytes, 1, 4));
            // The string "hello" fills bytes 5 to 10, so the int array begins at byte 11 with its
            // element count 3 as a two-byte little-endian value.
            Assert.Equal("03-00", BitConverter.ToString(bytes, 11, 2));
            // The text "-" for the Double field gives 0.0 instead of throwing.
            Assert.Equal(0.0, parsed[6]);
            // Decoding must give back exactly the values parsed during encoding, compared element
            // by element.
            Assert.Equal(parsed, Methods.ToObjects(description, bytes));
        }

        [Fact]
        public void ShortInputGivesDefaults()
        {
            var description = new List<BaseDataType> { BaseLibrary.Int, BaseLibrary.String, BaseLibrary.IntArray };
            // With a null byte array, each field gets its default: zero, an empty string, or an
            // empty array rather than null.
            Assert.Equal(new object[] { 0, "", new int[0] }, Methods.ToObjects(description, null));
            // Four bytes fill only the Int field, and the fields after it fall back to defaults
            // without an exception.
            Assert.Equal(new object[] { 42, "", new int[0] }, Methods.ToObjects(description, BitConverter.GetBytes(42)));
        }

        [Fact]
        public void FieldCutShortIsLoggedAndGivesItsDefault()
        {
            var description = new List<BaseDataType> { BaseLibrary.Long, BaseLibrary.Int };
            TextWriter error = Console.Error;
            var captured = new StringWriter();
            // Standard error is redirected so the logged read failure can be checked: the Long
            // field needs eight bytes but gets only two.
            Console.SetError(captured);
            try
            {
                // After the Long read fails, the Int field also comes back as 0, so a failed field
                // does not stop decoding.
                Assert.Equal(new object[] { 0L, 0 }, Methods.ToObjects(description, new byte[] { 1, 2 }));
            }
            finally
            {
                // Restoring in finally keeps the real error stream for later tests, even when the
                // assertion fails.
                Console.SetError(error);
            }
            Assert.Contains("LongDataType.ReadData exception", captured.ToString());
        }

        [Fact]
        public void WrongValueTypeNamesTheFailingIndex()
        {
            var description = new List<BaseDataType> { BaseLibrary.Int, BaseLibrary.String };
            // The String slot receives the int 5, so the cast failure is wrapped in an Exception
            // that names description[1].
            var ex = Assert.Throws<Exception>(() => Methods.ToByteArray(description, new object[] { 1, 5 }));
            Assert.Contains("description[1]", ex.Message);
            Assert.IsType<InvalidCastException>(ex.InnerException);
        }

        [Fact]
        public void LibraryFindsRegisteredTypesOnly()
        {
            // The lookup goes by CLR type and returns the registered instance itself. An
            // unregistered type gives false and a null result.
            Assert.True(BaseLibrary.TryGetValue(typeof(int[]), out BaseDataType found));
            Assert.Same(BaseLibrary.IntArray, found);
            Assert.False(BaseLibrary.TryGetValue(typeof(DateTime), out found));
            Assert.Null(found);
        }

        [Fact]
        public void ArraysAndListsCompareAndShow()
        {
            var array = BaseLibrary.IntArray;
            Assert.False(array.IsObjectsChanged((int[])null, null));
            // A null array and an empty array count as different, while two nulls count as
            // unchanged.
            Assert.True(array.IsObjectsChanged(null, new int[0]));
            Assert.True(array.IsObjectsChanged(new[] { 1 }, new[] { 1, 2 }));
            Assert.True(array.IsObjectsChanged(new[] { 1, 2 }, new[] { 1, 3 }));
            Assert.False(array.IsObjectsChanged(new[] { 1, 2 }, new[] { 1, 2 }));
            Assert.Equal("1, 2, 3", array.ToViewString(new[] { 1, 2, 3 }));
            // An empty array is shown as "0", not as an empty string.
            Assert.Equal("0", array.ToViewString(new int[0]));

            var list = BaseLibrary.IntList;
            Assert.False(list.IsObjectsChanged((List<int>)null, null));
            Assert.True(list.IsObjectsChanged(new List<int>(), null));
            // Lists are compared in order, so the same items in a different order count as a
            // change.
            Assert.True(list.IsObjectsChanged(new List<int> { 1, 2 }, new List<int> { 2, 1 }));
            Assert.Equal("1, 2, 3", list.ToViewString(new List<int> { 1, 2, 3 }));
            Assert.Equal("0", list.ToViewString(null));
        }

        [Fact]
        public void ScalarsAndDictionariesCompareParseAndShow()
        {
            // String comparison is case-sensitive, and null differs from the empty string.
            Assert.True(BaseLibrary.String.IsObjectsChanged("a", "A"));
            Assert.True(BaseLibrary.String.IsObjectsChanged(null, ""));
            // The cast to object picks the untyped overload, which still treats equal strings as
            // unchanged.
            Assert.False(BaseLibrary.String.IsObjectsChanged((object)"a", "a"));
            Assert.Equal(true, BaseLibrary.Boolean.Parse("1"));
            // Only "1" is shown to give true, and the text "2" gives false.
            Assert.Equal(false, BaseLibrary.Boolean.Parse("2"));
            Assert.Equal(11, BaseLibrary.String.Type);

            var dictionary = new DictionaryDataType<IntDataType, StringDataType, int, string>();
            var one = new Dictionary<int, string> { { 1, "a" } };
            Assert.False(dictionary.IsObjectsChanged(one, new Dictionary<int, string> { { 1, "a" } }));
            Assert.True(dictionary.IsObjectsChanged(one, new Dictionary<int, string> { { 2, "a" } }));
            Assert.True(dictionary.IsObjectsChanged(one, new Dictionary<int, string> { { 1, "b" } }));
            Assert.True(dictionary.IsObjectsChanged(null, one));
            // Each pair is written as key:value followed by CRLF, including the last pair.
            Assert.Equal("1:a\r\n2:b\r\n", dictionary.ToViewString(new Dictionary<int, string> { { 1, "a" }, { 2, "b" } }));

            // A repeated key keeps its first value, and its second value is still read past.
            var withInt = new List<BaseDataType> { new DictionaryDataType<IntDataType, IntDataType, int, int>(), BaseLibrary.Int };
            // The trace reads as follows: count 2 in two bytes, key 1 with value 10, key 1 again
            // with value 20, then 7 for the trailing Int. Reading 7 correctly proves that the
            // duplicate pair's bytes were consumed.
            var repeated = new byte[] { 2, 0, 1, 0, 0, 0, 10, 0, 0, 0, 1, 0, 0, 0, 20, 0, 0, 0, 7, 0, 0, 0 };
            Assert.Equal(new object[] { new Dictionary<int, int> { { 1, 10 } }, 7 }, Methods.ToObjects(withInt, repeated));

            CultureInfo culture = CultureInfo.CurrentCulture;
            // The de-DE culture uses a comma as its decimal separator, so reading "1.5" as 1.5
            // shows that Float and Double parsing ignores the current culture.
            CultureInfo.CurrentCulture = new CultureInfo("de-DE");
            try
            {
                Assert.Equal(1.5f, BaseLibrary.Float.Parse("1.5"));
                Assert.Equal(1.5, BaseLibrary.Double.Parse("1.5"));
            }
            finally
            {
                CultureInfo.CurrentCulture = culture;
            }
        }
    }
}
