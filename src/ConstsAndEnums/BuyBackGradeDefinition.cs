namespace EigenbelegToolAlpha.ConstsAndEnums
{
    public static partial class BuyBackGradeDefinition
    {
        /// <summary>
        /// The names are stored as text (Grade.ToString(), Enum.Parse) and the numbers as ints
        /// (A=0 ... F=5, Unknown=6), so neither may change.
        /// </summary>
        public enum Grade { A, B, C, D, E, F, Unknown }
    }
}
