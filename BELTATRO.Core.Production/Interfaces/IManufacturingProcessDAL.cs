/*
 * Declares the data access for manufacturing processes and their two child lists of extra
 * attributes, ordinary and quality, which are linked by manufacturingProcessID and ordered by
 * sortOrder. Reads return DataSets, inserts return an int, and every insert, update and delete
 * takes the acting appUserID.
 */
using System.Data;

namespace BELTATRO.Core.Production.Interfaces
{
    public interface IManufacturingProcessDAL
    {
        DataSet GetManufacturingProcesses(string searchText, bool chkDelete);
        DataSet GetManufacturingProcessByID(int selectedManufacturingProcessID);
        /// <summary>
        /// sortOrder is nullable for the process itself but required for its attribute links.
        /// </summary>
        int InsertManufacturingProcess(string manufacturingProcessName, string manufacturingProcessDescription, int processTypeID, string color, int? sortOrder, bool isQualityCheckRequired, bool isVisionCheckAvailable, int appUserID);
        void UpdateManufacturingProcess(int manufacturingProcessID, string manufacturingProcessName, string manufacturingProcessDescription, int processTypeID, string color, int? sortOrder, bool isQualityCheckRequired, bool isVisionCheckAvailable, int appUserID);
        void DeleteManufacturingProcess(int manufacturingProcessID, int appUserID);
        /// <summary>
        /// Links one extra attribute to a process at a given sortOrder; updates may move a link to
        /// another process or attribute.
        /// </summary>
        int InsertManufacturingProcessAttribute(int manufacturingProcessID, int extraAttributeID, int sortOrder, int appUserID);
        void UpdateManufacturingProcessAttribute(int manufacturingProcessAttributeID, int manufacturingProcessID, int extraAttributeID, int sortOrder, int appUserID);
        void DeleteManufacturingProcessAttribute(int manufacturingProcessAttributeID, int appUserID);
        /// <summary>
        /// Takes the parent manufacturingProcessID rather than a link ID, unlike the single delete
        /// above.
        /// </summary>
        void DeleteManufacturingProcessAttributesByID(int manufacturingProcessID, int appUserID);

        /// <summary>
        /// Quality attributes repeat the four attribute methods above with the same parameters but
        /// are kept as a separate list, so each list has to be written through its own methods.
        /// </summary>
        int InsertManufacturingProcessQualityAttribute(int manufacturingProcessID, int extraAttributeID, int sortOrder, int appUserID);
        void UpdateManufacturingProcessQualityAttribute(int manufacturingProcessQualityAttributeID, int manufacturingProcessID, int extraAttributeID, int sortOrder, int appUserID);
        void DeleteManufacturingProcessQualityAttribute(int manufacturingProcessQualityAttributeID, int appUserID);
        void DeleteManufacturingProcessQualityAttributesByID(int manufacturingProcessID, int appUserID);
    }
}
