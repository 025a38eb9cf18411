using System;

namespace WindowsFormsApplication1
{
    /// <summary>
    /// One entry of solving_parameters.solving_map: whether the constraint kind is used, its
    /// allowed error count (value), its total error limit and its weight for the solver.
    /// </summary>
    [Serializable]
    public class sw_int
    {
        public bool use;
        public int value;
        public int total_max_errors;
        public int weight;
    }
}
