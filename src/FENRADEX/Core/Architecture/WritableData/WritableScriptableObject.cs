/*
 * ScriptableObject holding one writable datum. Data is loaded once: from saved storage, else from a
 * copy of the asset's serialized default data, else a new T. SaveData writes it back to storage
 * under the asset's name.
 */
using UnityEngine;

namespace FENRADEX.Core.Architecture.WritableData
{
    public abstract class WritableScriptableObject<T> : ScriptableObject where T : class, new()
    {
        [SerializeField]
        private T defaultData;

        private T data;

        public T Data
        {
            get
            {
                if (data == null)
                {
                    data = WritableDataManagerProvider.GetManager().Load<T>(DataKey) ?? CopyOfDefaultData() ?? new T();
                }
                return data;
            }
        }

        /// <summary>
        /// A copy, so that changes made at run time leave the asset's defaults as they are.
        /// </summary>
        private T CopyOfDefaultData()
        {
            if (defaultData == null)
                return null;
            return WritableDataSerializer.FromJson<T>(WritableDataSerializer.ToJson(defaultData));
        }

        private string DataKey
        {
            get { return string.IsNullOrEmpty(name) ? GetType().Name : name; }
        }

        public void SaveData()
        {
            WritableDataManagerProvider.GetManager().Save(DataKey, Data);
        }
    }
}
