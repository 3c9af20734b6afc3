/*
 * Gives each mapper a MapList that applies the subclass's single-item Map to every element,
 * keeping source order.
 */
using System.Collections.Generic;
using Domain.Mapper;

namespace Assets.Scripts.Domain.Mapper
{
    public abstract class ListMapper<TSource, TDestination> : IMapper<TSource, TDestination>
    {
        public abstract TDestination Map(TSource source);

        public List<TDestination> MapList(IList<TSource> source)
        {
            // The list is presized to the source count; an empty source gives an empty list, and a
            // null source throws here.
            var destinationList = new List<TDestination>(source.Count);
            foreach (TSource sourceItem in source)
            {
                destinationList.Add(Map(sourceItem));
            }
            return destinationList;
        }
    }
}
