namespace TelmeDor
{
    /// <summary>
    ///   Resource class of the error message texts that VELRETORErrorMessageControl shows
    ///   ("C" + message id). Its .resx holds the texts.
    /// </summary>
    public class ResourceTest
    {
        private static global::System.Resources.ResourceManager resourceMan;

        internal ResourceTest()
        {
        }

        public static global::System.Resources.ResourceManager ResourceManager
        {
            get
            {
                if (object.ReferenceEquals(resourceMan, null))
                {
                    resourceMan = new global::System.Resources.ResourceManager("TelmeDor.ResourceTest", typeof(ResourceTest).Assembly);
                }
                return resourceMan;
            }
        }
    }
}
