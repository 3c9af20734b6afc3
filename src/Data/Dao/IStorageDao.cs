namespace Data.Dao
{
    /// <summary>
    /// Keeps one object in local storage between runs.
    /// </summary>
    public interface IStorageDao<T>
    {
        void Store(T objectToStore);

        T Get();

        bool Exists();

        void Delete();
    }
}
