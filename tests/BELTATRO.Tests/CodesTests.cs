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
        public void ACodeListLoadsItsTypeInTheCurrentCultureAndReloadsWithoutDuplicates()
        {
            var dal = new CodeDALDouble(type => new[] { new object[] { 1, "EA", "each", "개" }, new object[] { 2, "BOX", DBNull.Value, DBNull.Value } });
            var uom = new UOMCodes(dal);

            Assert.Equal("UOM", dal.RequestedType);
            Assert.Equal(Culture.culture, dal.RequestedCulture);
            var each = uom.ListOfCodes.Single(c => c.CodeID == 1);
            Assert.Equal(("EA", "each", "개"), (each.CodeName, each.CodeDescription, each.CodeTranslation));
            Assert.Null(uom.ListOfCodes.Single(c => c.CodeID == 2).CodeDescription);

            uom.GetAllCodes("UOM");
            Assert.Equal(new[] { 1, 2 }, uom.ListOfCodes.Select(c => c.CodeID));
        }
    }
}
