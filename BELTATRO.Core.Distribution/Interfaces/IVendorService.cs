/*
 * Exposes vendor operations at the object level. Reads return Vendor objects in
 * ObservableCollections, and InsertVendor and UpdateVendor take a whole Vendor with an ILoginUser.
 * DeleteVendor takes a raw appUserID instead. GetEntitesBySearchText pages its results and reports
 * the total and filtered row counts through its ref arguments.
 */
using System.ComponentModel.DataAnnotations;
using System.Collections.ObjectModel;


using BELTATRO.Core.Interfaces;
using BELTATRO.Core.Classes;
using BELTATRO.Core.Codes;
using BELTATRO.Core.Distribution.Models;

namespace BELTATRO.Core.Distribution.Interfaces
{
    public interface IVendorService
    {
        ObservableCollection<Vendor> GetVendors(string searchText, bool chkDelete);
        Vendor GetVendorByID(int vendorID);
       
        int InsertVendor(Vendor vendor, ILoginUser loginUser);
        void UpdateVendor(Vendor vendor, ILoginUser loginUser);
        void DeleteVendor(int vendorID, int appUserID);


        ObservableCollection<Vendor> GetEntitesBySearchText(uint pageNumber, uint pageRowCount, string searchText, ref uint numberOfTotalRows, ref uint numberOfFilteredRows);
    }
}
