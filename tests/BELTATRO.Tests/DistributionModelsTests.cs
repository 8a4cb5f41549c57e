/*
 * Checks Distribution models on their own. The currency and location lists load their rows from a
 * DAL when constructed, a purchase order line derives its amounts from quantity and unit price,
 * and a product attribute filters codes by its sub code type. A single double serves both the
 * currency and the location DAL and records what the location list asked for.
 */
using BELTATRO.Core.Codes;
using BELTATRO.Core.Distribution.Interfaces;
using BELTATRO.Core.Distribution.Models;
using BELTATRO.Core.Interfaces;
using System;
using System.Data;
using System.Linq;
using Xunit;
using static BELTATRO.Tests.TestSupport;

namespace BELTATRO.Tests
{
    /// <summary>Rules held by the Distribution models that the screens and services rely on.</summary>
    public class DistributionModelsTests
    {
        /// <summary>ICurrencyDAL and ILocationDAL double answering with rows shaped like the procedures' results.</summary>
        private class ListDALDouble : ICurrencyDAL, ILocationDAL
        {
            /// <summary>
            /// Both fields stay null until GetLocations runs, so a value shows that the list called
            /// the DAL and with which arguments.
            /// </summary>
            public string RequestedLocationName;
            public bool? RequestedChkDelete;

            public DataSet GetAllCurrencies() => Set(Table("currency_id,currency_code", new object[] { 1, "KRW" }, new object[] { 2, "USD" }));

            public DataSet GetLocations(string locationName, bool chkDelete)
            {
                RequestedLocationName = locationName;
                RequestedChkDelete = chkDelete;
                return Set(Table("location_id,location_name,deleted_flag", new object[] { 10, "본사 창고", false }));
            }

            public DataSet GetLocationByID(int locationID) => throw new NotSupportedException();
            public int InsertLocation(Location location, ILoginUser loginUser) => throw new NotSupportedException();
            public int UpdateLocation(Location location, ILoginUser loginUser) => throw new NotSupportedException();
            public void DeleteLocation(int locationID, int appUserID) => throw new NotSupportedException();
        }

        /// <summary>
        /// Constructing Currencies and Locations is enough to load them, and each row maps to one
        /// list entry in table order.
        /// </summary>
        [Fact]
        public void CurrenciesAndLocationsHoldWhatTheirProceduresReturn()
        {
            var dal = new ListDALDouble();

            var currencies = new Currencies(dal);
            Assert.Equal(new[] { (1, "KRW"), (2, "USD") }, currencies.ListOfCurrencies.Select(c => (c.CurrencyID, c.CurrencyCode)));

            var locations = new Locations(dal);
            Assert.Equal(("", false), (dal.RequestedLocationName, dal.RequestedChkDelete.Value));   // active locations only
            Assert.Equal((10, "본사 창고"), locations.ListOfLocations.Select(l => (l.LocationID, l.LocationName)).Single());
        }

        /// <summary>
        /// Worked example: 3 × 1000 gives a supply price of 3000, VAT is a tenth of that, 300, and
        /// the total is their sum, 3300.
        /// </summary>
        [Fact]
        public void APurchaseOrderLineWorksOutItsAmountsFromQuantityAndUnitPrice()
        {
            var entered = new PurchaseOrderLine { Qty = 3, UnitPrice = 1000 };
            Assert.Equal((3000d, 300d, 3300d), (entered.SupplyPrice, entered.Vat, entered.TotalPrice));

            // Amounts loaded after the quantity and price are kept as stored.
            var loaded = new PurchaseOrderLine { Qty = 3, UnitPrice = 1000, SupplyPrice = 2900, Vat = 290 };
            // The total follows the stored amounts, 2900 + 290 = 3190, not the 3300 that quantity
            // and price would give.
            Assert.Equal(3190d, loaded.TotalPrice);
        }

        /// <summary>
        /// Filter accepts a code only when its SubCodeTypeID equals the attribute's
        /// SubCodeType.CodeTypeID. A code without a SubCodeTypeID is rejected, and so is every code
        /// for an attribute without a SubCodeType.
        /// </summary>
        [Fact]
        public void ASybevanProductAttributeOffersOnlyTheCodesOfItsSubCodeType()
        {
            var attribute = new ProductAttribute { SubCodeType = new CodeType { CodeTypeID = 7 } };

            Assert.True(attribute.Filter(new Code { SubCodeTypeID = 7 }));
            Assert.False(attribute.Filter(new Code { SubCodeTypeID = 8 }));
            Assert.False(attribute.Filter(new Code()));
            Assert.False(new ProductAttribute().Filter(new Code { SubCodeTypeID = 7 }));
        }
    }
}
