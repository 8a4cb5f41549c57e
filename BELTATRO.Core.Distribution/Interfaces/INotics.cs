/*
 * Declares the notice contracts: a data-access interface working in raw DataSets, search text, IDs
 * and the acting user's numeric ID, and a service interface offering the same operations over
 * Notics objects and an ILoginUser.
 */
using System;
using System.Data;
using BELTATRO.Core.Distribution.Models;
using BELTATRO.Core.Interfaces;
using System.Collections.ObjectModel;
using BELTATRO.Core.Models;

namespace BELTATRO.Core.Distribution.Interfaces
{
    public interface INoticsDAL
    {
        DataSet GetNotics(string searchText);
        DataSet GetNoticsByID(int noticsID);
        /// <summary>
        /// The date is nullable here, while Notics.NoticsDateTime is not.
        /// </summary>
        int InsertNotics(DateTime? noticsDate, string noticsTitle,  string noticsBody, int appUserID);
        void UpdateNotics(int noticsID, DateTime? noticsDate, string noticsTitle, string noticsBody, int appUserID);
        void DeleteNotics(int noticsID, int appUserID);

    }
    public interface INoticsService
    {
        ObservableCollection<Notics> GetNotics(string searchText);
        Notics GetNoticsByID(int noticsID);
        int AddNotics(Notics notics, ILoginUser LoginUser);
        void UpdateNotics(Notics notics, ILoginUser loginUser);
        void DeleteNotics(int noticsID, ILoginUser loginUser);

    }
}
