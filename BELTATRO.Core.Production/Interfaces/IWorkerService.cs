/*
 * Declares the model-level contract for workers, with the same search, lookup, add, update and
 * delete operations as IWorkerDAL, but taking Worker models and an ILoginUser instead of raw
 * fields.
 */
using BELTATRO.Core.Interfaces;
using BELTATRO.Core.Production.Models;
using System.Collections.ObjectModel;

namespace BELTATRO.Core.Production.Interfaces
{
    public interface IWorkerService
    {
        /// <summary>
        /// workerType defaults to an empty string, as in IWorkerDAL.GetWorkers.
        /// </summary>
        ObservableCollection<Worker> GetWorkers(string searchText, string workerType ="");
        void DeleteWorker(int workerID, ILoginUser loginUser);
        Worker GetWorkerByID(int workerID);
        int AddWorker(Worker entity, ILoginUser loginUser);
        void UpdateWorker(Worker entity, ILoginUser loginUser);
    }
}
