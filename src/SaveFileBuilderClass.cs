/*
 * Holds save data as seven lists (strings, floats and five groups of prefs entries) and is built
 * either empty or as a copy of another instance.
 */
using System.Collections.Generic;

/// <summary>
/// Lets serializers that honor SerializableAttribute include this class and its public list fields.
/// </summary>
[System.Serializable]
public class SaveFileBuilderClass
{
    
    public List<StringsBuilder> StringsList;
    public List<FloatsBuilder> FloatsList;
    public List<PrefsBuilderScript> GeneralList;
    public List<PrefsBuilderScript> InventList;
    public List<PrefsBuilderScript> EnemyList;
    public List<PrefsBuilderScript> BribeList;
    public List<PrefsBuilderScript> CoinList;
    
    /// <summary>
    /// Each list is a new List filled from Build's list, so adding or removing items in the copy
    /// leaves Build unchanged, but the elements themselves are not cloned; a null Build or null
    /// list throws.
    /// </summary>
    public SaveFileBuilderClass(SaveFileBuilderClass Build)
    {
       
        StringsList = new List<StringsBuilder>(Build.StringsList);
        FloatsList = new List<FloatsBuilder>(Build.FloatsList);
        GeneralList = new List<PrefsBuilderScript>(Build.GeneralList);
        InventList = new List<PrefsBuilderScript>(Build.InventList);
        EnemyList = new List<PrefsBuilderScript>(Build.EnemyList);
        BribeList = new List<PrefsBuilderScript>(Build.BribeList);
        CoinList = new List<PrefsBuilderScript>(Build.CoinList);

    }

    /// <summary>
    /// Starts all seven lists empty, never null, so callers can Add right away.
    /// </summary>
    public SaveFileBuilderClass()
    {
        StringsList = new List<StringsBuilder>();
        FloatsList = new List<FloatsBuilder>();
        GeneralList = new List<PrefsBuilderScript>();
        InventList = new List<PrefsBuilderScript>();
        EnemyList = new List<PrefsBuilderScript>();
        BribeList = new List<PrefsBuilderScript>();
        CoinList = new List<PrefsBuilderScript>();
    }
}
