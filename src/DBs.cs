/*
 * Loads ScriptableObject data assets from Resources under a "DBs/" folder and caches them in
 * static fields, so later calls reuse the loaded instance. Single-instance assets go through
 * SingleCashedDB<T> and the typed static properties. Per-world assets go through the
 * MultiCashedDB<T> subclasses, keyed by a suffix built from Names.DBSuffix. Economy assets also
 * add a version folder, taken either from EconomyExperiments.Variant or, when dbInit is true, from
 * an explicit variant. All state is static, so every caller sees the same loaded objects.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// All members are static, so callers use DBs.X without an instance.
/// </summary>
public class DBs : MonoBehaviour
{
    /// <summary>
    /// Each closed type MultiCashedDB&lt;T&gt; has its own static dictionary, which its subclass
    /// shares. The default path is "DBs/" plus the type's full name plus the suffix.
    /// </summary>
    public class MultiCashedDB<T> where T : ScriptableObject
    {
        /// <summary>
        /// Maps a key suffix to its loaded asset. A failed load stores null under the key;
        /// ContainsKey then holds, so later calls return null without retrying.
        /// </summary>
        protected static Dictionary<string, T> dbInstances = new Dictionary<string, T>();

        /// <summary>
        /// A null keySuffix makes the dictionary throw ArgumentNullException. The ContainsKey check
        /// keeps Add from throwing on a duplicate key.
        /// </summary>
        public static T Get(string keySuffix)
        {
            if (!dbInstances.ContainsKey(keySuffix))
            {
                dbInstances.Add(keySuffix, Resources.Load<T>("DBs/" + typeof(T) + keySuffix));
            }
            return dbInstances[keySuffix];
        }
    }

    /// <summary>
    /// Its static Get hides the base Get but reads and writes the same base dictionary for
    /// BuildingsEconomyDB.
    /// </summary>
    public class BuildingsEconomyMultiCachedDB : MultiCashedDB<BuildingsEconomyDB>
    {
        /// <summary>
        /// The path is DBs/BuildingsEconomyDBs/v{n}/ plus the type name plus the suffix. With
        /// dbInit false, n is EconomyExperiments.Variant converted to int; with dbInit true, n is
        /// economyVariant, so 2 gives folder v2. The cache is keyed by keySuffix only, so the first
        /// load for a suffix decides which version every later call gets.
        /// </summary>
        public static BuildingsEconomyDB Get(string keySuffix, int economyVariant = 1, bool dbInit = false)
        {
            if (!dbInstances.ContainsKey(keySuffix))
            {
                if (!dbInit)
                    dbInstances.Add(keySuffix, Resources.Load<BuildingsEconomyDB>("DBs/BuildingsEconomyDBs/v" + Convert.ToInt32 (EconomyExperiments.Variant).ToString () + "/" + typeof(BuildingsEconomyDB) + keySuffix));
                else
                    dbInstances.Add(keySuffix, Resources.Load<BuildingsEconomyDB>("DBs/BuildingsEconomyDBs/v" + economyVariant.ToString () + "/" + typeof(BuildingsEconomyDB) + keySuffix));
            }
                
            return dbInstances[keySuffix];
        }
    }

    public class UpgradesEconomyMultiCachedDB : MultiCashedDB<UpgradesEconomyDB>
    {
        /// <summary>
        /// Follows the same loading and caching rule as the buildings version, under the
        /// UpgradesEconomyDBs folder.
        /// </summary>
        public static UpgradesEconomyDB Get(string keySuffix, int economyVariant = 1, bool dbInit = false)
        {
            if (!dbInstances.ContainsKey(keySuffix))
            {
                if (!dbInit)
                    dbInstances.Add(keySuffix, Resources.Load<UpgradesEconomyDB>("DBs/UpgradesEconomyDBs/v" + Convert.ToInt32 (EconomyExperiments.Variant).ToString () + "/" + typeof(UpgradesEconomyDB) + keySuffix));
                else
                    dbInstances.Add(keySuffix, Resources.Load<UpgradesEconomyDB>("DBs/UpgradesEconomyDBs/v" + economyVariant.ToString () + "/" + typeof(UpgradesEconomyDB) + keySuffix));
            }
                
            return dbInstances[keySuffix];
        }
    }

    /// <summary>
    /// Visual info assets load from DBs/VisualInfos/ using the type name plus the world suffix, and
    /// are cached per suffix.
    /// </summary>
    public class ShopVisualInfoMultiCachedDB : MultiCashedDB<ShopVisualInfoDB>
    {
        public static ShopVisualInfoDB Get(string keySuffix)
        {
            if (!dbInstances.ContainsKey(keySuffix))
            {
                dbInstances.Add(keySuffix, Resources.Load<ShopVisualInfoDB>("DBs/VisualInfos/" + typeof(ShopVisualInfoDB) + keySuffix));
            }

            return dbInstances[keySuffix];
        }
    }

    public class BuildingsVisualInfoMultiCachedDB : MultiCashedDB<BuildingsVisualInfoDB>
    {
        public static BuildingsVisualInfoDB Get(string keySuffix)
        {
            if (!dbInstances.ContainsKey(keySuffix))
            {
                dbInstances.Add(keySuffix, Resources.Load<BuildingsVisualInfoDB>("DBs/VisualInfos/" + typeof(BuildingsVisualInfoDB) + keySuffix));
            }

            return dbInstances[keySuffix];
        }
    }

    public class UpgradesVisualInfoMultiCachedDB : MultiCashedDB<UpgradesVisualInfoDB>
    {
        public static UpgradesVisualInfoDB Get(string keySuffix)
        {
            if (!dbInstances.ContainsKey(keySuffix))
            {
                dbInstances.Add(keySuffix, Resources.Load<UpgradesVisualInfoDB>("DBs/VisualInfos/" + typeof(UpgradesVisualInfoDB) + keySuffix));
            }

            return dbInstances[keySuffix];
        }
    }

    /// <summary>
    /// Caches one asset per type T, loaded from "DBs/" plus the type's full name. Because the check
    /// is == null, a missing asset is looked up again on each access instead of being remembered as
    /// absent.
    /// </summary>
    public static class SingleCashedDB<T> where T : ScriptableObject
    {
        private static T dbInstance = null;

        public static T Get
        {
            get
            {
                if (dbInstance == null)
                {
                    dbInstance = Resources.Load<T>("DBs/" + typeof(T));
                }

                return dbInstance;
            }
        }
    }

    /// <summary>
    /// Each of these properties forwards to SingleCashedDB for its own type, so the first access to
    /// a property triggers its Resources load.
    /// </summary>
    public static SoundsDB SoundsDB
    {
        get
        {
            return SingleCashedDB<SoundsDB>.Get;
        }
    }

    public static ShopPrices ShopPrices
    {
        get
        {
            return SingleCashedDB<ShopPrices>.Get;
        }
    }

    public static CommonVisuals CommonVisuals
    {
        get
        {
            return SingleCashedDB<CommonVisuals>.Get;
        }
    }

    public static CommonSettings CommonSettings
    {
        get
        {
            return SingleCashedDB<CommonSettings>.Get;
        }
    }

    public static UIVisuals UIVisuals
    {
        get
        {
            return SingleCashedDB<UIVisuals>.Get;
        }
    }

    public static CommonWorldSettings CommonWorldSettings
    {
        get
        {
            return SingleCashedDB<CommonWorldSettings>.Get;
        }
    }

    public static BuildSettingsDB BuildSettingsDB
    {
        get
        {
            return SingleCashedDB<BuildSettingsDB>.Get;
        }
    }

    public static MoneyInfoDB MoneyInfoDB
    {
        get
        {
            return SingleCashedDB<MoneyInfoDB>.Get;
        }
    }

    public static InAppDB InAppDB
    {
        get
        {
            return SingleCashedDB<InAppDB>.Get;
        }
    }

    /// <summary>
    /// Turns worldID into a suffix through Names.DBSuffix and hands it to the cached per-suffix
    /// Get. The two methods below work the same way.
    /// </summary>
    public static ShopVisualInfoDB ShopVisualInfoDB(int worldID)
    {
        return ShopVisualInfoMultiCachedDB.Get(Names.DBSuffix.GetWorldDBSuffix(worldID));
    }

    public static BuildingsVisualInfoDB BuildingsVisualInfoDB(int worldID)
    {
        return BuildingsVisualInfoMultiCachedDB.Get(Names.DBSuffix.GetWorldDBSuffix(worldID));
    }

    public static UpgradesVisualInfoDB UpgradesVisualInfoDB(int worldID)
    {
        return UpgradesVisualInfoMultiCachedDB.Get(Names.DBSuffix.GetWorldDBSuffix(worldID));
    }

    /// <summary>
    /// With dbInit false, the economyVariant argument is ignored: the suffix is built for variant
    /// 1, and the folder version comes from EconomyExperiments.Variant. With dbInit true, the given
    /// variant sets both the suffix and the folder.
    /// </summary>
    public static BuildingsEconomyDB BuildingsEconomyDB(int worldID, int economyVariant = 1, bool dbInit = false)
    {
        if (!dbInit)
            return BuildingsEconomyMultiCachedDB.Get(Names.DBSuffix.GetWorldDBSuffix(worldID) + Names.DBSuffix.GetEconomyExperimentVariantDBSuffix(1, false), 1, false);
        return BuildingsEconomyMultiCachedDB.Get(Names.DBSuffix.GetWorldDBSuffix(worldID) + Names.DBSuffix.GetEconomyExperimentVariantDBSuffix(economyVariant, dbInit), economyVariant, dbInit);
    }

    /// <summary>
    /// Mirrors BuildingsEconomyDB for upgrade economy assets, with the same dbInit rule.
    /// </summary>
    public static UpgradesEconomyDB UpgradesEconomyDB(int worldID, int economyVariant = 1, bool dbInit = false)
    {
        if (!dbInit)
            return UpgradesEconomyMultiCachedDB.Get(Names.DBSuffix.GetWorldDBSuffix(worldID) + Names.DBSuffix.GetEconomyExperimentVariantDBSuffix(1, false), 1, false);
        return UpgradesEconomyMultiCachedDB.Get(Names.DBSuffix.GetWorldDBSuffix(worldID) + Names.DBSuffix.GetEconomyExperimentVariantDBSuffix(economyVariant, dbInit), economyVariant, dbInit);
    }
}
