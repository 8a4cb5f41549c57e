/*
 * Declares the data access for equipment, in flat values rather than models. Searches and single
 * reads return untyped DataSets, while insert, update and delete take column values plus the
 * acting appUserID, and insert returns an int.
 */
using System;
using System.Data;

namespace BELTATRO.Core.Production.Interfaces
{
    public interface IEquipmentDAL
    {
        DataSet GetEquipments(string equipmentCode, string equipmentName, int? equipmentStatusID, bool chkDelete);
        DataSet GetEquipmentByID(int equipmentID);
        /// <summary>
        /// Width, height and depth share one sizeUOMID while weight has its own weightUOMID, and
        /// each of these is nullable.
        /// </summary>
        int InsertEquipment(string equipmentCode, string equipmentName, string equipmentDescription, string manufacturer, string model, DateTime? acquisitionDate, double? width, double? height, double? depth, int? sizeUOMID, double? weight, int? weightUOMID, string iPAddress, int equipmentStatusID, bool deletedFlag, int appUserID);
        void UpdateEquipment(int equipmentID, string equipmentCode, string equipmentName, string equipmentDescription, string manufacturer, string model, DateTime? acquisitionDate, double? width, double? height, double? depth, int? sizeUOMID, double? weight, int? weightUOMID, string iPAddress, int equipmentStatusID, bool deletedFlag, int appUserID);
        void DeleteEquipment(int equipmentID, int appUserID);
    }
}
