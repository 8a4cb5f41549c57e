/*
 * Runs UOMCodes against a DAL double whose first load returns codes 1 and 2 and whose later loads
 * return codes 1 and 3, then checks what the constructor asks for, how each row maps to a code,
 * and how a reload merges into the list.
 */
using BELTATRO.Core.Codes;
using System;
using System.Linq;
using Xunit;
using static BELTATRO.Tests.TestSupport;

namespace BELTATRO.Tests
{
    /// <summary>The code lists fill themselves from USP_Infra_GetAllCodes through ICodeDAL.</summary>
    public class CodesTests
    {
        [Fact]
        public void ACodeListLoadsItsTypeInTheCurrentCultureAndReloadsInPlace()
        {
            // The counter lets the constructor's load and the later reload get different rows; the
            // four-column rows omit the sub-code columns, and a DBNull description must come out
            // as null.
            int loads = 0;
            var dal = new CodeDALDouble(type => ++loads == 1
                ? new[] { new object[] { 1, "EA", "each", "개", 7, "Size" }, new object[] { 2, "BOX", DBNull.Value, DBNull.Value } }
                : new[] { new object[] { 1, "EA", "each", "낱개", 7, "Size" }, new object[] { 3, "SET", "set", "세트" } });
            var uom = new UOMCodes(dal);

            Assert.Equal("UOM", dal.RequestedType);
            Assert.Equal(Culture.culture, dal.RequestedCulture);
            var each = uom.ListOfCodes.Single(c => c.CodeID == 1);
            Assert.Equal(("EA", "each", "개", (int?)7, "Size"), (each.CodeName, each.CodeDescription, each.CodeTranslation, each.SubCodeTypeID, each.SubCodeTypeName));
            Assert.Null(uom.ListOfCodes.Single(c => c.CodeID == 2).CodeDescription);

            // A reload keeps the object of a code still listed (open screens hold it), refreshes it, adds and removes.
            uom.GetAllCodes("UOM");
            // After the reload, code 2 is gone and code 3 is new, while code 1 keeps index 0 and
            // its object and takes the second load's translation.
            Assert.Equal(new[] { 1, 3 }, uom.ListOfCodes.Select(c => c.CodeID));
            Assert.Same(each, uom.ListOfCodes[0]);
            Assert.Equal(("낱개", (int?)7), (each.CodeTranslation, each.SubCodeTypeID));
        }
    }
}
