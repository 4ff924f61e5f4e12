namespace Spoke.RemoteConfig
{
    /// <summary>
    /// Links of the parents' page, read from the keys of the same names in the config JSON; empty
    /// until fetched or when the fetch fails.
    /// </summary>
    public class AppConfig
    {
        public string NpoHomePageUrl { get; set; } = string.Empty;
        public string RolypolyStoreUrl { get; set; } = string.Empty;
        public string PrincessStoreUrl { get; set; } = string.Empty;
        public string DinosaurStoreUrl { get; set; } = string.Empty;
        public string TrainStoreUrl { get; set; } = string.Empty;
    }
}
