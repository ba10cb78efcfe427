/*
 * Returns an entry of Objects by index, or null for an out-of-range index, or a random entry.
 */
using UnityEngine;

public class RandomFactory
{
    public GameObject[] Objects;

    public GameObject Get(int i)
    {
        if(i >= 0 && i < Objects.Length )
        {
            return Objects[i];
        }
        else
        {
            return null;
        }
    }

    public GameObject GetRandom()
    {
        // The integer Random.Range excludes its max, so this picks 0 to Length-1; an empty array
        // yields null.
        return Get(Random.Range(0, Objects.Length));
    }
}
