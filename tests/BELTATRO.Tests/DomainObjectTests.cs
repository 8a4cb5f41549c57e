/*
 * Tests DomainObject through Code. It checks how Action follows edits around SetInitialization and
 * ResetAction, and how ValidateProperties, GetErrors, HasErrors and ErrorsChanged report a missing
 * required value.
 */
using BELTATRO.Core.Classes;
using BELTATRO.Core.Codes;
using System.Linq;
using System.Threading;
using Xunit;

namespace BELTATRO.Tests
{
    /// <summary>DomainObject: change tracking that the services' saves rely on, and validation.</summary>
    public class DomainObjectTests
    {
        [Fact]
        public void ChangeAfterInitializationMarksModifiedButAddedStaysAdded()
        {
            var loaded = new Code { CodeName = "EA" };
            Assert.Equal(ListAction.Normal, loaded.Action);   // filling before SetInitialization is no change
            loaded.SetInitialization();
            loaded.CodeDescription = "each";
            Assert.Equal(ListAction.Modified, loaded.Action);
            loaded.ResetAction();
            Assert.Equal(ListAction.Normal, loaded.Action);

            // An object already marked Added keeps that mark through later edits instead of
            // turning into Modified.
            var added = new Code { Action = ListAction.Added };
            added.SetInitialization();
            added.CodeName = "BOX";
            Assert.Equal(ListAction.Added, added.Action);
        }

        [Fact]
        public void ValidatePropertiesReportsAMissingRequiredValueUntilItIsSet()
        {
            var code = new Code();
            Assert.True(code.ValidateProperties());   // true = errors remain
            Assert.NotEmpty(code.GetErrors(nameof(Code.CodeName)).Cast<string>());

            // Setting the value revalidates that property and reports it through ErrorsChanged.
            using (var cleared = new ManualResetEventSlim())
            {
                // The handler signals only once CodeName has no errors. Waiting up to five seconds
                // lets the test pass whether ErrorsChanged is raised inside the setter or later.
                code.ErrorsChanged += (s, e) => { if (!code.GetErrors(nameof(Code.CodeName)).Cast<object>().Any()) cleared.Set(); };
                code.CodeName = "EA";
                Assert.True(cleared.Wait(5000));
            }
            // Both HasErrors and a fresh ValidateProperties now report that no error remains.
            Assert.False(code.HasErrors);
            Assert.False(code.ValidateProperties());
        }
    }
}
