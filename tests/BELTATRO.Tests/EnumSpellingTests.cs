/*
 * Checks that the many ListAction and Mode spellings are aliases of a few underlying values.
 * Comparisons therefore succeed whichever alias the setter and the reader use.
 */
using BELTATRO.Core.Classes;
using System.Linq;
using Xunit;

namespace BELTATRO.Tests
{
    /// <summary>
    /// The code marks records and opens dialogs with many spellings of one meaning; a sender and a
    /// receiver that spell it differently must still agree.
    /// </summary>
    public class EnumSpellingTests
    {
        [Fact]
        public void SpellingsOfOneMeaningAreEqualAndMeaningsDiffer()
        {
            // default(ListAction) in this group shows that Normal is the zero value, so an Action
            // that was never set reads as Normal.
            Assert.All(new[] { ListAction.None, ListAction.NONE, ListAction.NORMAL, ListAction.Unchanged, ListAction.Initialized,
                ListAction.Nothing, ListAction.NoAction, ListAction.NOACTION, ListAction.Read, ListAction.Select, ListAction.S, default(ListAction) },
                a => Assert.Equal(ListAction.Normal, a));
            // Added, Insert and New all equal Add, so a contact marked Insert in the service tests
            // carries the same value as Add.
            Assert.All(new[] { ListAction.Added, ListAction.ADD, ListAction.Insert, ListAction.INSERT, ListAction.I, ListAction.New,
                ListAction.Create, ListAction.Creating }, a => Assert.Equal(ListAction.Add, a));
            Assert.All(new[] { ListAction.UPDATE, ListAction.U, ListAction.Modify, ListAction.Modified, ListAction.Updating },
                a => Assert.Equal(ListAction.Update, a));
            Assert.All(new[] { ListAction.DELETE, ListAction.Remove, ListAction.Destroy, ListAction.Deleting, ListAction.DELETENEW },
                a => Assert.Equal(ListAction.Delete, a));
            // InactiveFiltered has the value -1, away from the other meanings.
            Assert.Equal(ListAction.InactiveFiltered, (ListAction)(-1));
            // The five meanings are distinct, so an alias of one never compares equal to another.
            Assert.Equal(5, new[] { ListAction.Normal, ListAction.Add, ListAction.Update, ListAction.Delete, ListAction.InactiveFiltered }.Distinct().Count());

            Assert.All(new[] { Mode.Insert, Mode.INSERT }, m => Assert.Equal(Mode.New, m));
            // View, Read and Show share Edit's value, so Mode alone cannot tell a screen opened to
            // view from one opened to edit.
            Assert.All(new[] { Mode.Update, Mode.UPDATE, Mode.Modification, Mode.View, Mode.Read, Mode.Show }, m => Assert.Equal(Mode.Edit, m));
            // The six listed Mode meanings, including Copy, Complete, Detail and the pop-up one,
            // are all distinct from each other.
            Assert.Equal(6, new[] { Mode.New, Mode.Edit, Mode.Copy, Mode.Complete, Mode.Detail, Mode.POP_UP_WINDOW_INVENTORY }.Distinct().Count());
        }
    }
}
