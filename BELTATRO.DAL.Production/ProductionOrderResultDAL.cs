/*
 * Empty result data-access class; all of its behaviour comes from DALBase.
 */
using System.Data.SqlClient;
using BELTATRO.Core.Production.Interfaces;

namespace BELTATRO.DAL.Production
{
    public class ProductionOrderResultDAL : DALBase.DALBase, IProductionOrderResultDAL
    {
        
    }
}
