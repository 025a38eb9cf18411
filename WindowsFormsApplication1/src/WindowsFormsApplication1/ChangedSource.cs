namespace WindowsFormsApplication1
{
    /// <summary>
    /// What an editor changed, passed to update_reference so dependent grids can refresh.
    /// </summary>
    public enum ChangedSource
    {
        GroupPropertyChange,
        StaffPropertyChange,
        TaskObjectChange,
        TaskObjectAggregateChange,
        PhaseObjectChange,
    }
}
