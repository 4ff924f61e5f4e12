namespace Stem
{
    public class FoodObject : Food
    {
        /// <summary>
        /// Parameterless constructor.
        /// </summary>
        public FoodObject()
        {
        }
    }
}
