using Domain.Model.Chest;

namespace Domain.Service
{
    /// <summary>
    /// Finds what a chest holds.
    /// </summary>
    public interface IChestService
    {
        ChestDefinition GetChestDefinitionBy(ChestType chestType, int arena);
    }
}
