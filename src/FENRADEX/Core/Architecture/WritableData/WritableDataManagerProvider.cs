/*
 * Hands out the one manager that stores every writable datum.
 */
namespace FENRADEX.Core.Architecture.WritableData
{
    public static class WritableDataManagerProvider
    {
        private static IWritableDataManager manager;

        public static IWritableDataManager GetManager()
        {
            if (manager == null)
            {
                manager = new FileWritableDataManager();
            }
            return manager;
        }
    }
}
