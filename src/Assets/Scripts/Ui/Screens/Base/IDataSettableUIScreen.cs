/*
 * Screen that accepts a data object of type DataType through SetData.
 */
namespace Assets.Scripts.Ui.Screens.Base
{
    public interface IDataSettableUIScreen<DataType>
    {
        void SetData(DataType data);
    }
}
