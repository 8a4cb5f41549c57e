namespace BELTATRO.Core.Production.Interfaces
{
    /// <summary>
    /// 생산 실적 데이터 액세스; ProductionOrderResultDAL declares no members of its own (the
    /// result writes are on IProductionOrderDAL).
    /// </summary>
    public interface IProductionOrderResultDAL
    {
    }
}
