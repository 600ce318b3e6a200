using System.Collections.Generic;

/// <summary>
/// Picks a key at random, each with a chance in proportion to its weight.
/// </summary>
public static class SelectFromDictionary<T>
{
    /// <summary>
    /// Keys with no positive weight are never picked; with none left, the default is returned.
    /// </summary>
    public static T SelectRandomKey(Dictionary<T, float> weights)
    {
        float total = 0f;
        foreach (KeyValuePair<T, float> pair in weights)
        {
            if (pair.Value > 0f)
                total += pair.Value;
        }
        float point = UnityEngine.Random.value * total;
        T last = default(T);
        foreach (KeyValuePair<T, float> pair in weights)
        {
            if (pair.Value <= 0f)
                continue;
            last = pair.Key;
            if (point < pair.Value)
                return pair.Key;
            point -= pair.Value;
        }
        return last;
    }
}
