using System;

namespace Galrarel5Plugin.Helpers
{
    /// <summary>
    /// Argument checks shared by the models.
    /// </summary>
    public static class Guard
    {
        public static void ArgumentIsNotNull(object argument, string argumentName)
        {
            if (argument == null)
            {
                throw new ArgumentNullException(argumentName);
            }
        }
    }
}
