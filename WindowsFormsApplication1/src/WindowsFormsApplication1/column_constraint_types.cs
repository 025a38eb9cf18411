namespace WindowsFormsApplication1
{
    /// <summary>
    /// Values of column_constraint.constraint_type: 0 inhibit, 1 staff count, 2 force, 3 working
    /// hours, 4 staff count with separate soft max and min levels.
    /// </summary>
    public enum column_constraint_types
    {
        NOT_OUTDUTY = 0,
        NOT_AVERAGE_SMOOTH = 1,
        NOT_SEPARATE = 2,
        AVERAGE_SMOOTH = 3,
        AVERAGE_SMOOTH_NOT_ZERO = 4,
    }
}
