/*
 * Creates one Main object lazily on the first Sington() call and initialises the data manager from
 * "gde_data" at that point. It then reads the "User" entry and the key lists of a schema from that
 * manager.
 */
using System.Collections.Generic;
using GameDataEditor;
using UnityEngine;

/// <summary>
/// Persistent singleton that loads the game data once and hands out the user's entry.
/// </summary>
public class Main : MonoBehaviour
{
    private static Main sington;

    public static Main Sington()
    {
        if (sington == null)
        {
            GameObject obj = new GameObject("Main");
            // The object survives scene loads, so the data is initialised once per run.
            DontDestroyOnLoad(obj);
            sington = obj.AddComponent<Main>();
            GDEDataManager.Init("gde_data");
        }
        return sington;
    }

    public GDEUserData GetUserData()
    {
        GDEUserData data;
        GDEDataManager.DataDictionary.TryGetCustom("User", out data);
        return data;
    }

    public List<string> GetKeysBySchema(string schema)
    {
        List<string> keys;
        GDEDataManager.GetAllDataKeysBySchema(schema, out keys);
        return keys;
    }
}
