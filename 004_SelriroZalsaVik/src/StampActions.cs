namespace Selriro.ZalsaVik {
    /// <summary>
    /// Values are single bits so they can be combined; EditedBy | DateTime is 3.
    /// </summary>
    public enum StampActions {
        //se convirtieron en flag
        EditedBy = 1,
        DateTime = 2,
        Custom = 4 //valor para otra informacion
    }
}
