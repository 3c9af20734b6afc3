namespace Assets.Scripts.Ui.Widgets.Tutorial
{
    /// <summary>
    /// The faces of the tutorial billboard; each name is a child object of the hint's image holder.
    /// </summary>
    public enum BillBoardExpression
    {
        Rocky1,
        Rocky3,
        Rocky4,
        Rocky6,
        Rocky7
    }
}
