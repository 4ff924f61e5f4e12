/*
 * Food subtype that Dish.SetFood accepts; it adds no members of its own.
 */
namespace Stem
{
    public class FoodObject : Food
    {
    }
}
