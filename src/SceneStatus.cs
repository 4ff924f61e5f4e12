/// <summary>
/// 各Sceneの情報を集めたクラス
/// </summary>
public class SceneStatus
{
    /// <summary>
    /// Scene ID
    /// </summary>
    public enum ID
    {
        /// <summary>
        /// Values run consecutively from 0, so inserting an entry shifts every later number.
        /// </summary>
        Splash = 0, // Splash
        Movie, // Movie
        Top, // Top
        Order, // Order
        Cooking, // Cooking
        Topping, // Topping
        Result, // Result
        Recipe,     // Recipe
        Support,     // Support
    }
}
