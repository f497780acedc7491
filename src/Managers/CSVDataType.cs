/*
 * Kinds of CSV column value: text, number, decimal or colon-separated time.
 */
namespace ZalbeRel.Managers
{
    public enum CSVDataType { TextType = 0, NumberType = 1, DecimalType = 2, ColonTimeType = 3 };
}
