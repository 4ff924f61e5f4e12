/*
 * Plain record pairing a food id with its food group.
 */
namespace Stem
{
    public class SelectFood
    {
        public FoodStatus.ID id;
        public FoodStatus.Group group;
    }
}
