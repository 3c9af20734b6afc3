namespace Domain.Mapper
{
    /// <summary>
    /// Turns one model into another; the mappers of the data layer implement it.
    /// </summary>
    public interface IMapper<TSource, TDestination>
    {
        TDestination Map(TSource source);
    }
}
