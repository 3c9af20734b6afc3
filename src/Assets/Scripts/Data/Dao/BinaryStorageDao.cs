/*
 * Persists a single object of type T in one file under Application.persistentDataPath using
 * BinaryFormatter. Store replaces any existing file; Get deserializes it back, or returns null
 * when no file exists; Exists and Delete check for and remove that same file. Every method
 * resolves the path through GetPath, so all of them act on one location.
 */
using System.IO;
using System.Runtime.Serialization.Formatters.Binary;
using Assets.Scripts.Utils.Log;
using Data.Dao;
using UnityEngine;

namespace Assets.Scripts.Data.Dao
{
    public class BinaryStorageDao<T> : IStorageDao<T> where T : class
    {
        private readonly string _fileStoragePath;

        public BinaryStorageDao(string fileStoragePath)
        {
            _fileStoragePath = fileStoragePath;
        }

        public void Store(T objectToStore)
        {
            BinaryFormatter binaryFormatter = new BinaryFormatter();
            var path = GetPath();
            // The old file is deleted first because FileMode.CreateNew throws if the file already
            // exists.
            File.Delete(path);
            FileStream fileStream = File.Open(path, FileMode.CreateNew);
            binaryFormatter.Serialize(fileStream, objectToStore);
            fileStream.Close();

            DLog.InfoFormat("{0} stored in binary file {1}", objectToStore, _fileStoragePath);
        }

        public void Delete()
        {
            var path = GetPath();
            if (File.Exists(path))
            {
                File.Delete(path);
            }
        }

        public bool Exists()
        {
            return File.Exists(GetPath());
        }

        private string GetPath()
        {
            var rootFilePath = Application.persistentDataPath;
            // Plain concatenation with no separator added, so the configured path must begin with
            // one; for example "/user.dat" yields persistentDataPath + "/user.dat".
            var path = rootFilePath + _fileStoragePath;
            return path;
        }

        public T Get()
        {
            // Stays null when the file is missing, so callers must handle a null result, and the
            // log line then prints an empty value.
            T objectToGet = null;
            var path = GetPath();
            if (File.Exists(path))
            {
                BinaryFormatter binaryFormatter = new BinaryFormatter();
                FileStream fileStream = File.Open(path, FileMode.Open);

                // The cast throws if the file holds an object of another type.
                objectToGet = (T) binaryFormatter.Deserialize(fileStream);
                fileStream.Close();
            }

            DLog.InfoFormat("{0} deserialized from binary file {1}", objectToGet, _fileStoragePath);
            return objectToGet;
        }
    }
}
