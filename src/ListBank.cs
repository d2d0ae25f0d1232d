/*
 * Static holder of the numbers 1 to 10 as list content, reached through Instance.
 */
using UnityEngine;

public class ListBank : MonoBehaviour
{
    public static ListBank Instance;

    int[] contents = { 1, 2, 3, 4, 5, 6, 7, 8, 9, 10 };

    void Awake()
    {
        Instance = this;
    }

    public string getListContent(int index)
    {
        // Index 0 to 9 gives "1" to "10"; anything else throws IndexOutOfRangeException.
        return contents[index].ToString();
    }

    public int getListLength()
    {
        return contents.Length;
    }
}
