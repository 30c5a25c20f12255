using System.Collections.Generic;
using UnityEngine;

public class test : MonoBehaviour
{

    List<int> list1;
    List<int> list2;
    // Use this for initialization
    void Start()
    {
        // list2 is filled with copies of the ints, so setting list1[3] to 0 leaves list2[3] at 4.
        list1 = new List<int> { 1, 2, 3, 4, 5, 6, 7, 8, 9, 10 };
        list2 = new List<int>();

        foreach (var item in list1)
        list2.Add(item);

        list1[3] = 0;
        Debug.Log(list2[3]);
    }

    // Update is called once per frame
    void Update()
    {

    }
}
