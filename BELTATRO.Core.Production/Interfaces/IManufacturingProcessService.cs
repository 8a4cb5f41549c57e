/*
 * Declares the manufacturing process operations on the ManufacturingProcess model. The alias
 * AppUserID names the ILoginUser type, so each loginUser parameter carries the whole login user
 * and not a numeric ID.
 */
using BELTATRO.Core.Production.Models;
using System.Collections.ObjectModel;
using AppUserID = BELTATRO.Core.Interfaces.ILoginUser;

namespace BELTATRO.Core.Production.Interfaces
{
    public interface IManufacturingProcessService
    {
        ObservableCollection<ManufacturingProcess> GetManufacturingProcesses(string searchText, bool chkDelete);
        ManufacturingProcess GetManufacturingProcessByID(int selectedManufacturingProcessID);
        int AddManufacturingProcess(ManufacturingProcess entity, AppUserID loginUser);
        void UpdateManufacturingProcess(ManufacturingProcess entity, AppUserID loginUser);
        void DeleteManufacturingProcess(int manufacturingProcessID, AppUserID loginUser);
    }
}
