/// <summary>
/// Holds string constants for button labels and scene names, plus builders for database name
/// suffixes. GetWorldDBSuffix(3) gives "_World3". GetEconomyExperimentVariantDBSuffix uses its
/// economyVariant argument only when dbInit is true. Otherwise it reads the current
/// EconomyExperiments.Variant.
/// </summary>
public class Names
{
    public class Buttons
    {
        public const string UPGRADE = "UPGRADE";
        public const string BUY = "BUY";
    }

    public class Scenes
    {
        public const string GAME_SCENE = "GameScene";
        public const string START_SCENE = "DirectorScene";
    }

    public class DBSuffix
    {
        public static string GetWorldDBSuffix(int worldID)
        {
            return "_World" + worldID.ToString();
        }

        public static string GetEconomyExperimentVariantDBSuffix(int economyVariant = 1, bool dbInit = false)
        {
            if (!dbInit)
            {
                return "_v" + System.Convert.ToInt32(EconomyExperiments.Variant).ToString();
            }

            return "_v" + economyVariant.ToString();
        }
    }
}
