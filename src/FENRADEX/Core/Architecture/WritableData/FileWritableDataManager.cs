/*
 * Keeps each writable datum as a JSON file, named after its key, in a folder under
 * Application.persistentDataPath.
 */
using System;
using System.IO;
using UnityEngine;

namespace FENRADEX.Core.Architecture.WritableData
{
    public class FileWritableDataManager : IWritableDataManager
    {
        private const string FolderName = "WritableData";
        private const string FileExtension = ".json";

        // Read at each call, so a change of persistentDataPath is followed.
        private string FolderPath
        {
            get { return Path.Combine(Application.persistentDataPath, FolderName); }
        }

        public T Load<T>(string key) where T : class
        {
            string path = GetFilePath(key);
            if (!File.Exists(path))
                return null;

            try
            {
                return WritableDataSerializer.FromJson<T>(File.ReadAllText(path));
            }
            catch (Exception e)
            {
                FHLog.LogWarning("Could not read the saved data " + key + ": " + e.Message);
                return null;
            }
        }

        public void Save<T>(string key, T data) where T : class
        {
            Directory.CreateDirectory(FolderPath);
            File.WriteAllText(GetFilePath(key), WritableDataSerializer.ToJson(data));
        }

        public void DeleteAllData()
        {
            if (!Directory.Exists(FolderPath))
                return;

            foreach (string path in Directory.GetFiles(FolderPath, "*" + FileExtension))
            {
                File.Delete(path);
            }
        }

        private string GetFilePath(string key)
        {
            foreach (char c in Path.GetInvalidFileNameChars())
            {
                key = key.Replace(c, '_');
            }
            return Path.Combine(FolderPath, key + FileExtension);
        }
    }
}
