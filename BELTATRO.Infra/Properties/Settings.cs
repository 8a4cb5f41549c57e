/*
 * Supplies the public parameterless constructor for the partial Settings class.
 */
namespace BELTATRO.Infra.Properties
{
    partial class Settings
    {
        public Settings()
        {
        }
    }
}
