/*
 * Describes one display tag: the shift or task name it belongs to, an alternate slot index (-1 for
 * the main label), the label text, its color and an aggregate flag. make_label_tag builds the
 * visible text and appends the index for alternates.
 */
namespace WindowsFormsApplication1
{
    using System;

    [Serializable]
    public class label_tag_class
    {
        public enum Type
        {
            SCHEDULE_INPUT, SCHEDULE_TASK,
            PHASE_CONSTRAINT, ROW_PHASE_CONSTRAINT, ROW_SHIFT_CONSTRAINT,
            SOLUTION, SOLUTION_TASK
        }

        public string shift_name;
        public int another_index;

        public string label;
        public string label_color;
        public bool aggregate;

        public label_tag_class(string shift_name_, int another_index_, string label_, string label_color_, bool aggregate_)
        {
            shift_name = shift_name_;
            another_index = another_index_;
            label = label_;
            label_color = label_color_;
            aggregate = aggregate_;
        }

        /// <summary>
        /// Example: label "T1" with index 1 gives "T1 1", and index -1 gives "T1".
        /// </summary>
        public string make_label_tag()
        {
            if (another_index < 0)
            {
                return (label);
            }
            return (label + " " + another_index.ToString());
        }
    }
}
