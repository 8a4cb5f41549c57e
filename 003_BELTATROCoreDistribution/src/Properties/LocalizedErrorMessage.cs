namespace BELTATRO.Core.Distribution.Properties
{
    /// <summary>
    /// Validation messages of the Distribution models, looked up in LocalizedErrorMessage.resx
    /// (Korean) or LocalizedErrorMessage.en-US.resx by the current UI culture.
    /// </summary>
    public class LocalizedErrorMessage
    {
        private static global::System.Resources.ResourceManager resourceMan;

        public static global::System.Resources.ResourceManager ResourceManager
        {
            get
            {
                if (resourceMan == null)
                    resourceMan = new global::System.Resources.ResourceManager("BELTATRO.Core.Distribution.src.Properties.LocalizedErrorMessage", typeof(LocalizedErrorMessage).Assembly);
                return resourceMan;
            }
        }

        /// <summary>
        /// The message of a value that must be a positive number.
        /// </summary>
        public static string RequiredPositivieNumber => ResourceManager.GetString("RequiredPositivieNumber");
    }
}
