/*
 * A grade as a Name with its matching numeric Value.
 */
namespace EigenbelegToolAlpha.Objects.BackMarketAPI
{
    public class BackboxGrade
    {
        public string Name { get; set; }
        public int Value { get; set; }
    }
}
