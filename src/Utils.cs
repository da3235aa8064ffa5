/*
 * Shared helpers: an in-place list shuffle, the persistent data path, and loading text assets from
 * Resources.
 */
using UnityEngine;
using System.Collections.Generic;

public static class Utils {
    /// <summary>
    /// Fisher-Yates shuffle: it walks n down from Count-1 and swaps slot n with a random slot from
    /// 0 to n. Lists with zero or one item are left unchanged.
    /// </summary>
    public static void Shuffle<T>(this IList<T> list) {
        int n = list.Count;
        while (n > 1) {
            --n;
            // The integer Random.Range excludes its upper bound, so n+1 lets k equal n.
            int k = Random.Range(0,n+1);				
            T value = list[k];
            list[k] = list[n];
            list[n] = value;
        }
    }
    public static string getDataPath() {
        return Application.persistentDataPath;
    }
    public static string LoadConfig(string assetFile) {
        // Resources.Load takes a path without its extension. Replace removes every ".xml" in the
        // name, not only the last one. A missing asset returns null.
        if (assetFile.EndsWith(".xml")) {
            assetFile = assetFile.Replace(".xml", string.Empty);
        }
        TextAsset textAsset = (TextAsset)Resources.Load(assetFile, typeof(TextAsset));
        if (textAsset == null) {
            return null;
        }
        return textAsset.text;
    }
}
