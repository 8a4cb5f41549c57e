/*
 * Supplies a total count and a slice of records from a starting index, filtered by an untyped tag.
 */
using System.Collections.Generic;

namespace BELTATRO.Core.Interfaces
{
    public interface IPageControlContract
    {
        uint GetTotalCount();

        ICollection<object> GetRecordsBy(uint StartingIndex, uint NumberOfRecords, object FilterTag);
    }
}
