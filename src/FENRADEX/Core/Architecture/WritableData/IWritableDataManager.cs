/*
 * Storage for writable data, one datum per key.
 */
namespace FENRADEX.Core.Architecture.WritableData
{
    public interface IWritableDataManager
    {
        /// <summary>
        /// Returns the datum saved under key, or null when none is saved or it cannot be read.
        /// </summary>
        T Load<T>(string key) where T : class;

        void Save<T>(string key, T data) where T : class;

        void DeleteAllData();
    }
}
