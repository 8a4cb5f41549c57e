/*
 * Declares the equipment operations on the Equipment model: searches return an
 * ObservableCollection, and writes take an entity or an ID together with the ILoginUser rather
 * than a numeric user ID.
 */
using BELTATRO.Core.Production.Models;
using System.Collections.ObjectModel;

namespace BELTATRO.Core.Production.Interfaces
{
    public interface IEquipmentService
    {
        ObservableCollection<Equipment> GetEquipments(string equipmentCode, string equipmentName, int? equipmentStatusID, bool chkDelete);
        void DeleteEquipment(int equipmentID, Core.Interfaces.ILoginUser loginUser);
        Equipment GetEquipmentByID(int selectedEquipmentID);
        int InsertEquipment(Equipment entity, Core.Interfaces.ILoginUser loginUser);
        void UpdateEquipment(Equipment entity, Core.Interfaces.ILoginUser loginUser);
    }
}
