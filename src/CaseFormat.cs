/*
 * Names three identifier casing styles, with explicit values 0 to 2.
 */
namespace MileZo
{
    public enum CaseFormat
    {
        PascalCase = 0,
        CamelCase = 1,
        SnakeCase = 2
    }
}
