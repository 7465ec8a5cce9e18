using System;
using System.ComponentModel;
using System.Linq;
using PriveLia.RockSupport;
using Xunit;

namespace Cyvovo.Tests
{
    /// <summary>
    /// Rock support and geology records in the property grid: codes shown by name from their code
    /// list, compulsory fields without the empty choice, mirrored sector boundaries.
    /// </summary>
    public class PriveLiaRockSupportTests
    {
        [Fact]
        public void CodeIsShownAndTypedByNameAndACompulsoryFieldRefusesTheEmptyEntry()
        {
            TypeConverter grade = new ConcreteGradeConverter();
            string name = grade.ConvertToString(2);
            Assert.NotEqual("", name);
            Assert.Equal(2, grade.ConvertFromString(name));

            Assert.DoesNotContain(0, grade.GetStandardValues().Cast<int>());
            Assert.Throws<ArgumentException>(() => grade.ConvertFromString(""));
            Assert.Throws<ArgumentException>(() => grade.ConvertFromString("no such grade"));

            // A field that is not compulsory offers and takes the empty entry.
            TypeConverter colour = new MaterialColorConverter();
            Assert.Contains(0, colour.GetStandardValues().Cast<int>());
            Assert.Equal(0, colour.ConvertFromString(""));
        }

        [Fact]
        public void InverseSectorBoundariesAreOfferedInMirroredOrder()
        {
            int[] plain = new ProfileBoundaryConverter().GetStandardValues().Cast<int>().ToArray();
            int[] inverse = new InverseProfileBoundaryConverter().GetStandardValues().Cast<int>().ToArray();
            Assert.Equal(Enumerable.Reverse(plain), inverse);
        }

        [Fact]
        public void EmptyNumbersAndDatesAreShownAsEmptyTextAndReadBackAsTheirMarkers()
        {
            Assert.Equal("", new DefaultDoubleConverter().ConvertToString(double.MaxValue));
            Assert.Equal(double.MaxValue, new DefaultDoubleConverter().ConvertFromString(""));
            Assert.Equal(int.MaxValue, new DefaultIntConverter().ConvertFromString(" "));
            Assert.Equal("", new DefaultDateAndTimeConverter().ConvertToString(DateTime.MinValue));
            Assert.Equal(DateTime.MinValue, new DefaultDateConverter().ConvertFromString(""));
        }
    }
}
