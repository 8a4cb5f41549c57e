/*
 * Declares the data-access contract for workers. It covers search, insert, update, delete, lookup
 * by id, and links between a worker and a sub-worker.
 */
using System.Data;

namespace BELTATRO.Core.Production.Interfaces
{
    public interface IWorkerDAL
    {
        /// <summary>
        /// workerType defaults to an empty string, so callers may search by text alone.
        /// </summary>
        DataSet GetWorkers(string searchText, string workerType="");
        int InsertWorker(string workerName, int workerTypeID, int? workerUserID, int appUserID);
        void DeleteWorker(int workerID, int appUserID);
        DataSet GetWorkerByID(int workerID);
        void UpdateWorker(int workerID, string workerName, int workerTypeID, int? workerUserID, int appUserID);
        /// <summary>
        /// Links a workerID with a subWorkerID, and the next call unlinks them. Neither call takes
        /// an appUserID.
        /// </summary>
        void InsertMapWorkerToWorker(int workerID, int subWorkerID);
        void DeleteMapWorkerToWorker(int workerID, int subWorkerID);
    }
}
