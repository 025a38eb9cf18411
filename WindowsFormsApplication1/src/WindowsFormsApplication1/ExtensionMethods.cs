// column_constraint_page.cs imports this namespace, and files that write "using ExtensionMethods;"
// inside namespace WindowsFormsApplication1 bind to it; it forwards to ExtensionMethods.MyExtensions.
namespace WindowsFormsApplication1.ExtensionMethods
{
    public static class MyExtensions
    {
        public static string RemoveWhitespace(this string input)
        {
            return global::ExtensionMethods.MyExtensions.RemoveWhitespace(input);
        }
    }
}
