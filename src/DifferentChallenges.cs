/*
 * Serializable data record holding a text and two five-element int arrays, Numbers and Price.
 */
using System;
using System.Runtime.CompilerServices;
using UnityEngine;

[Serializable]
public class DifferentChallenges
{
    public string Text;
    public int[] Numbers;
    public int[] Price;

    public DifferentChallenges()
    {
        Numbers = new int[5];
        Price = new int[5];
    }
}
