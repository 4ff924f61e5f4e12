namespace Stem
{
    public class ChefStatus
    {
        /// <summary>
        /// The four chefs of the kitchen, in cooking order.
        /// </summary>
        public enum Type
        {
            Select,
            Cut,
            Fire,
            Serve,
        }
    }
}
